using UnityEngine;
using UnityEngine.UI;
using LL_Framework;
public class Sence_Control : LL_MethodManager
{
    public Image water;
    public Image sky;
    public Image Clound_1;
    public Image Clound_2;
    public Image Land;
    public Image Humian;

    // Start is called before the first frame update
    void Start()
    {
        // Each layer loads the sprite whose path ends in the current Scene_ID, so every scene
        // needs an image under each of these folders.
        water.sprite = LoadTex2D("A_Sence/水背景/" + GameSceneData.gameSave.Scene_ID);
        sky.sprite = LoadTex2D("A_Sence/天空/" + GameSceneData.gameSave.Scene_ID);
        
        Land.sprite = LoadTex2D("A_Sence/地面/" + GameSceneData.gameSave.Scene_ID);
       
        Humian.sprite = LoadTex2D("A_Sence/湖面/" + GameSceneData.gameSave.Scene_ID);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
