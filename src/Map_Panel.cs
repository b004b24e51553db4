/*
 * Map popup that registers itself with GameManager and counts and reports each opening. loading
 * saves the game, stops earlier coroutines and shows the loading panel. LoadScene then waits one
 * second, loads the chosen scene with activation held back, shows progress and activates the scene
 * when the bar is full.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Map_Panel : LL_Framework.LL_BaseMehod
{


    public Button Close_Btn;
    public Transform LoadingPanel;
    public Image Line;

    public Text baifenbi;
    public Transform Content;
    public Map_Prefabs map_Prefab;


    AsyncOperation _async = null;



    private void Start()
    {
        GameManager.Instance_.map_Panel = this;
        Close_Btn.onClick.AddListener(() =>
        {
            Hide();
        });
    }

    public override void Show()
    {
        GameManagerData.gameSave.Map_Show_Num++;
        ControlsBase<AdControl>.Instance.TimesPoint("map_show", GameManagerData.gameSave.Map_Show_Num.ToString("0"));


        base.Show();
    }



    /// <summary>
    /// 加载场景
    /// </summary>
    /// <param name="Scene_ID">场景ID</param>
    public void loading(int Scene_ID)
    {
        GameManagerData.SaveLocalData_LL();
        // Stopping earlier coroutines means a second call does not run two scene loads at once.
        StopAllCoroutines();

        LoadingPanel.gameObject.SetActive(true);

        StartCoroutine(LoadScene(Scene_ID));
    }


    IEnumerator LoadScene(int Scene_ID)
    {
        yield return new WaitForSeconds(1);

        // The scene ID is appended to the name, so ID 2 loads "MainGame02".
        _async = Util.Singleton<SceneManager>.Instance.LoadSceneAsync("MainGame0" + Scene_ID.ToString());
        _async.allowSceneActivation = false;
        // While activation is disallowed, Unity's progress stops at 0.9, so this loop ends there
        // instead of running to 1.
        while (_async.progress < 0.9f)
        {
            Line.fillAmount = _async.progress;
            baifenbi.text = (Line.fillAmount * 100).ToString("0") + "%";
            yield return new WaitForFixedUpdate();
        }
        while (Line.fillAmount < 1)
        {
            // The bar fills the rest in steps of 0.1 per fixed update, for example 0.9 to 1.0 in
            // one step, before activation.
            Line.fillAmount += 0.1f;
            baifenbi.text = (Line.fillAmount * 100).ToString("0") + "%";
            yield return new WaitForFixedUpdate();
        }
        _async.allowSceneActivation = true;
    }







}
