/*
 * Overlay for visual effects: flying currency icons, the guide finger and pointer, rod icons
 * flying to players, and a light-ball trail. Start registers the panel with GameManager and builds
 * Fly_Pool. Each pooled flight is spawned under the pool and despawned when it finishes.
 */
using Spine.Unity;
using Spine;
using UnityEngine;
using PathologicalGames;
using DG.Tweening;
using UnityEngine.UI;
using LL_Framework;
using System;
using UniRx;

public class Pop_Up_Panel : LL_MethodManager
{


    public Transform HB_Cion_Pre, RMB_Cion_Pre, Game_Cion_Pre, Pig_Cion_Pre;   //飞行预制体


    public SpawnPool Fly_Pool;
    public Transform Finger;                 //引导手指

    public Transform Game_Cion_Aquarium;     //鱼缸里收鱼的金币
    public Transform Game_Cion_Aquarium_02;

    public Transform Rod_Fly;                //鱼竿飞向主页面


    //引导显示
    public Transform Point_Anim;

    //光效
    public Transform Eff_Ident_tuowei;       //光球拖尾
    public ParticleSystem Eff_IdentShow;     //光球爆炸




    private void Start()
    {
        GameManager.Instance_.pop_Up_Panel = this;
        Produce_Pool(ref Fly_Pool, "fly_", transform);
    }

    /// <summary>
    /// The flight has two legs: half a second to a random point within 0.5 of start, then 1.1 to
    /// 1.8 seconds with InExpo easing to End. On arrival, child 0 is shown for 0.5 seconds before
    /// the clone is despawned. The callback runs only when number is 0, so a burst of coins can
    /// report once. The timer is tied to this object with AddTo.
    /// </summary>
    public void HB_Move(Vector3 start, Vector3 End, Fly_Type fly_Type, System.Action<Fly_Type> action,int number)
    {

        GameManager.Instance_.StartMusic(6);//播放金币的飞行音效
        Transform Clone = null;


        switch (fly_Type)
        {
            case Fly_Type.HB:

                Clone = Fly_Pool.Spawn(HB_Cion_Pre,Fly_Pool.transform);

                break;
            case Fly_Type.RMB:

                Clone = Fly_Pool.Spawn(RMB_Cion_Pre,Fly_Pool.transform);

                break;
            case Fly_Type.Game:
                Clone = Fly_Pool.Spawn(Game_Cion_Pre, Fly_Pool.transform);
                break;
            case Fly_Type.Pig:
                Clone = Fly_Pool.Spawn(Pig_Cion_Pre, Fly_Pool.transform);
                break;

            case Fly_Type.Aquarium_Game:
                Clone = Fly_Pool.Spawn(Game_Cion_Aquarium, Fly_Pool.transform); break;

            case Fly_Type.Aquarium_Game_02:
                Clone = Fly_Pool.Spawn(Game_Cion_Aquarium_02, Fly_Pool.transform); break;
        }

        Clone.position = start;
        start += new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.5f, 0.5f));
        Clone.DOMove(start, 0.5f).OnComplete(delegate ()
        {
            Clone.DOMove(End, UnityEngine.Random.Range(1.1f, 1.8f)).SetEase(Ease.InExpo).OnComplete(delegate ()
            {
                Clone.GetChild(0).gameObject.SetActive(true);
                if (number == 0)
                {
                    action(fly_Type);

                }
                Observable.Timer(TimeSpan.FromSeconds(0.5)).Subscribe(_ =>
                {
                    Clone.GetChild(0).gameObject.SetActive(false);
                    Fly_Pool.Despawn(Clone);

                }).AddTo(this);
            });
        });
    }



    #region 引导手指移动
    public void Guide_Point(Transform START, Transform END)
    {

        Finger.gameObject.SetActive(true);
        Finger.position = START.position;

        // SetLoops(2) plays the move from START to END twice. After that the finger is hidden and
        // GuideMoveTrans is cleared.
        Finger.transform.DOMove(END.position, 1, false).SetLoops(2).OnComplete(delegate () { Finger.gameObject.SetActive(false); GameManager.Instance_.GuideMoveTrans = null; });
    }
    #endregion




    public void Rod_Fly_Method()
    {
        // The loop runs from 1 to lock_People minus 1, each pass aimed at playerControls[i-1].
        // With lock_People 3, two icons fly to players 0 and 1, each showing the image for
        // Current_Level_Max.
        for (int i = 1; i < GameManagerData.gameSave.lock_People; i++)
        {
            // The copy is needed because a for loop variable is shared by every pass. Without it,
            // each callback would see the final value.
            int temp = i;
            Vector2 End = GameManager.Instance_.playerControls[temp - 1].GetNewRodEffect.transform.position;
            Transform Clone = Fly_Pool.Spawn(Rod_Fly, Fly_Pool.transform);
            Clone.GetComponent<Image>().sprite = LoadTex2D("Images/鱼大小/" + GameManagerData.gameSave.Current_Level_Max.ToString());
            Vector2 Random_Pos = new Vector2(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.5f, 0.5f));
            Clone.DOMove(Random_Pos, 0.5f).OnComplete(delegate ()
            {
                Clone.DOMove(End, UnityEngine.Random.Range(1.8f, 1.1f)).SetEase(Ease.InExpo).OnComplete(delegate ()
                {
                    // Only the first icon's arrival calls RefreshRod. Every arrival makes its own
                    // player talk.
                    if (temp == 1)
                    {
                        GameManager.Instance_.RefreshRod();
                        
                    }
                        
                     GameManager.Instance_.playerControls[temp - 1].GetNewRod_Talk();
                    Fly_Pool.Despawn(Clone);

                });
            });
        }
    }



    #region 引导显示

    public void Show_Point(Vector3 POS)
    {
        // The pointer is placed at a world position, and Hide_Point hides it.
        Point_Anim.position = POS;
        Point_Anim.gameObject.SetActive(true);
    }


    public void Hide_Point()
    {
        Point_Anim.gameObject.SetActive(false);
    }
    #endregion


    #region 展示光效方法


    /// <summary>
    /// 光球拖尾
    /// </summary>
    /// <param name="start_P">起点</param>
    /// <param name="End_P">终点</param>
    public void Light_Show(Vector2 start_P, Vector2 End_P)
    {

        // The start point is set as a local position, but DOMove targets End_P in world space. On
        // arrival the trail is hidden, Add_Fish_Method(0, false) is called and the burst plays at
        // End_P.
        Eff_Ident_tuowei.localPosition = start_P;
        Eff_Ident_tuowei.gameObject.SetActive(true);
        Eff_Ident_tuowei.DOMove(End_P, 1).OnComplete(delegate ()
        {
            Eff_Ident_tuowei.gameObject.SetActive(false);
            GameManager.Instance_.knapsack.Add_Fish_Method(0, false);
            Eff_IdentShow.transform.position = End_P;
            Eff_IdentShow.Play();
        });
    }
    #endregion

}
