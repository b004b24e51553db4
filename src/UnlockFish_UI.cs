using EasyExcelGenerated;
using UnityEngine.UI;

/// <summary>
/// Announces a new highest fish level (queued as "UnlockFish_UI" with "level*amount") and pays the
/// amount the HUD strip promised for it.
/// </summary>
public class UnlockFish_UI : UIBase
{
    public Text Level_TXT;
    public Text Name_TXT;
    public Image Fish_Img;
    public Text Award_TXT;
    public Button Get_Btn;

    float award;
    bool IsRMB;

    void Start()
    {
        Get_Btn.onClick.AddListener(Get_Award);
    }

    public override void Show(object obj)
    {
        GameManager gm = GameManager.Instance_;
        gm.POP_Show_Num++;
        string[] str = obj.ToString().Split('*');
        int level = int.Parse(str[0]);
        // Levels above 30 reuse the first 30 fish, as Main_UI.Refresh_MidUI does.
        int value = level > 30 ? level - 30 : level;
        All_Fish_Config fish = gm.all_Fish_Configs[gm.Fish_ID_Map[value - 1]];
        Level_TXT.text = "LV." + level;
        Name_TXT.text = fish.F_Name;
        Fish_Img.sprite = LoadTex2D("Images/鱼大小/" + value);
        // As in Calculation_Award: from level 10 on, a budget below the first band pays cash, else
        // red-packet coins.
        float budget = GameManagerData.gameSave.Accumulate_Ecpm_Today * 10 -
                       GameManagerData.gameSave.Accumulate_HB_Today -
                       GameManagerData.gameSave.IndentGet_Accumulate_HB;
        IsRMB = value >= 10 && budget < gm.indent_Reward_Configs[3].ProL[1];
        award = float.Parse(str[1]);
        Award_TXT.text = award.ToString("0");
        base.Show();
    }

    void Get_Award()
    {
        GameManager gm = GameManager.Instance_;
        if (IsRMB)
        {
            gm.Add_RMB(award);
            gm.Fly_Pop(Fly_Type.RMB, Get_Btn.transform.position, UnityEngine.Vector2.zero);
        }
        else
        {
            gm.Add_HB(award);
            gm.Fly_Pop(Fly_Type.HB, Get_Btn.transform.position, UnityEngine.Vector2.zero);
        }
        Hide();
    }

    public override void Hide()
    {
        base.Hide();
        GameManager.Instance_.POP_Show_Num--;
    }
}
