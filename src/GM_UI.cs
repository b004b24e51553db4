/*
 * Wires a panel of test buttons that edit the saved game state and the GameManager singleton
 * directly when clicked. Each button's handler is registered once in Start. Numeric input fields
 * are parsed with int.TryParse; text that does not parse shows an error message through TxT_Show
 * and leaves state untouched. The other buttons grant fixed currency amounts, reset free times,
 * toggle the ad flag or print tracking keys, so the panel keeps no state of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using static ControlsBase<YY_SDK>;
using Spine.Unity;
using DG.Tweening;
using static AdControl;
using LL_Framework;
using static GameManagerData;
using static UnityEngine.UI.Text;
using LitJson;

public class GM_UI : MonoBehaviour
{
    public Button HB_Btn, RMB_Btn, Cion_Btn;
    public InputField Coin_Field;
    public Button Advertising_Btn;
    public Button Add_Day;
    public Button Pig_Btn;
    public Button Fish_Btn;
    public InputField Fish_Field;
    public Button Rod_Btn;
    public InputField Rod_Field;
    public Button Print_Btn;
    public Button Ecpm_Btn;
    public Text Ecpm_TXT;
    public Text Pro_Num;
    public Text Arpu_Num;
    public Button Arpu_Btn;
    public InputField Arpu_Input;
    void Start()
    {
        Arpu_Btn.onClick.AddListener(() =>
        {
            // An empty field skips the addition but still refreshes the displayed figure below.
            if (Arpu_Input.text != "" && Arpu_Input.text != null)
            {
                int temp;
                if (int.TryParse(Arpu_Input.text, out temp))
                {
                    gameSave.Accumulate_Ecpm_Today += temp;
                }
                else
                {
                    GameManager.Instance_.TxT_Show(string.Format("你输入的是什么鬼：" + Arpu_Input.text), false);
                    return;
                }
            }
            // The shown value is today's accumulated eCPM times 10, minus today's red-packet total
            // and the order red-packet total; for example, 5, 20 and 10 give 50 - 20 - 10 =
            // "20.00".
            Arpu_Num.text = (gameSave.Accumulate_Ecpm_Today * 10f - GameManagerData.gameSave.Accumulate_HB_Today - GameManagerData.gameSave.IndentGet_Accumulate_HB).ToString("f2");
        });
        Ecpm_Btn.onClick.AddListener(() =>
        {
            // When no eCPM has been fetched, the stored value is still shown, prefixed with a
            // default label.
            if (gameSave.IsGetEcpm)
            {
                Ecpm_TXT.text = (gameSave.Ecmp_value).ToString("");
            }
            else
            {
                Ecpm_TXT.text = "默认：" + (gameSave.Ecmp_value).ToString("");
            }
        });

        Print_Btn.onClick.AddListener(()=> 
        {
            UmengUtill.Print_Key();
        });
        Fish_Btn.onClick.AddListener(() => 
        {
            if (Fish_Field.text != "" && Fish_Field.text!=null)
            {
                int temp;
                if (int.TryParse(Fish_Field.text,out temp))
                {
                    GameManager.Instance_.Main_ui.Qiangtan_HB = temp;
                }
                else
                {
                    GameManager.Instance_.TxT_Show(string.Format("你输入的是什么鬼："+Fish_Field.text), false);                  
                    return;
                }               
            }
            else
            {
                // An empty field resets the value to 60, while a parsed integer replaces it.
                GameManager.Instance_.Main_ui.Qiangtan_HB = 60f;
            }
        });
        Rod_Btn.onClick.AddListener(() => 
        {
            if (Rod_Field.text != "" && Rod_Field.text != null)
            {
                int temp;
                if (int.TryParse(Rod_Field.text, out temp))
                {
                    // Any integer up to 20 is accepted, including zero and negatives; a larger
                    // value only shows a warning and leaves Rod_Param as it was.
                    if (temp<=20)
                    {
                        GameManager.Instance_.Rod_Param = temp;
                    }else
                    {
                        GameManager.Instance_.TxT_Show(string.Format("只能输入20以内的值"),false);
                    }
                }
                else
                {
                    GameManager.Instance_.TxT_Show(string.Format("你输入的是什么鬼：" + Rod_Field.text), false);
                    return;
                }
            }
            else
            {
                // Empty input resets the rod parameter to 1.
                GameManager.Instance_.Rod_Param = 1;
            }
        });
        Pig_Btn.onClick.AddListener(()=> 
        {
            GameManager.Instance_.Add_Pig(1000);
        });
        Advertising_Btn.onClick.AddListener(()=> 
        {
            // Flips the shared ad flag, then relabels the text under the button's first child to
            // match the new state.
            ControlsBase<AdControl>.Instance.ISAD = !ControlsBase<AdControl>.Instance.ISAD;
            if (ControlsBase<AdControl>.Instance.ISAD)
            {
                Advertising_Btn.transform.GetChild(0).GetComponentInChildren<Text>().text = "有广告";
            }
            else
            {
                Advertising_Btn.transform.GetChild(0).GetComponentInChildren<Text>().text = "无广告";
            }

        });
        Add_Day.onClick.AddListener(()=> 
        {
            // Overwrites rather than adds, so repeated clicks keep free times at 20.
            gameSave.Get_Free_Times = 20;
        });
        HB_Btn.onClick.AddListener(() => 
        {
            GameManager.Instance_.Add_HB(100000,true);
        });
        RMB_Btn.onClick.AddListener(()=> 
        {
            GameManager.Instance_.Add_RMB(200000);
        });
    }

    void Update()
    {
        
    }
}
