/*
 * Controls the fishing line, drawn as a UI RectTransform whose height is its length, and steps an
 * Obi rope cursor length alongside it. While IsThrowing is true, Update casts a ray from
 * Rotate_FishHook every frame. Rod_Ray places a hit fish in one of four approach slots around the
 * hook and filters it by level. It then sends the fish to swim toward the matching Look_Points
 * entry. Point_SetNums marks slots as taken until ScareAwayFish frees them all and clears
 * fishScripts. IE_Reset_Line pays the line out and IE_Initial_Line reels it in; both re-seat the
 * hook after every step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Obi;
using DG.Tweening;
using UnityEngine.UI;

public class Line_Script : MonoBehaviour
{
    public Transform fish;
    public Transform FishHook;
    public Transform Rotate_FishHook;
    public List<Transform> Look_Points = new List<Transform>();
    public bool IsThrowing;
    public Transform Bait;
    public PlayerControl player;
    /// <summary>
    /// Keys 0–3 match Look_Points indices. ScareAwayFish loops from 0 to Count - 1, so the keys
    /// must stay contiguous from 0.
    /// </summary>
    public Dictionary<int, bool> Point_SetNums = new Dictionary<int, bool>() { { 0, false }, { 1, false }, { 2, false }, { 3, false } };

    public float Origin_Up_Line;
    [Header("Obi")]
    public ObiRopeCursor ropeCursor;
    public ObiRope obiRope;
    public List<FishScript> fishScripts = new List<FishScript>();
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Reset_Line()
    {
        // Sets the height back to Origin_Up_Line and keeps the current width.
        transform.GetComponent<RectTransform>().sizeDelta = new Vector2(transform.GetComponent<RectTransform>().rect.width, Origin_Up_Line);
    }

    public void Get_Fish_InitLine()
    {
        // The hook sits at the line's bottom; a height of 300 puts it at (0, -300).
        FishHook.localPosition = new Vector2(0, -transform.GetComponent<RectTransform>().rect.height);
    }
    public void Get_Fish_RandomChange()
    {
        // The hook bobs 100 units below its current y and back, one second each way, without end.
        FishHook.transform.DOLocalMove(new Vector2(0, FishHook.localPosition.y - 100), 1).SetLoops(-1, LoopType.Yoyo);
    }
    // Update is called once per frame
    void Update()
    {
        if (IsThrowing)
        {
            Rod_Ray();
        }
    }

    public void Rod_Ray() 
    {
        if (player.IsHaveFish)
        {
            // No new fish is attracted while the player already holds one.
            return;
        }
        RaycastHit hit;
        // The ray is one unit long and hits only colliders on the "Fish" layer.
        bool isHit = Physics.Raycast(Rotate_FishHook.transform.position, Rotate_FishHook.transform.up, out hit, 1, 1 << LayerMask.NameToLayer("Fish"));
        Debug.DrawRay(Rotate_FishHook.transform.position, Rotate_FishHook.transform.up *0.5f, Color.red);
        if (isHit)
        {
            // Slots are numbered 1–4 here and are shifted to 0–3 further down.
            int Point_Index = 0;
            // The side test is mirrored by player direction. For example, with Direction ≥ 0, a
            // fish right of the hook, with a non-negative parent x scale and higher than the hook,
            // gets slot 1, which becomes index 0. A fish on a side whose parent x scale has the
            // opposite sign is ignored.
            if (player.Direction < 0)
            {
                if (hit.transform.position.x < FishHook.position.x)
                {
                    if (hit.transform.parent.localScale.x > 0)
                    {
                        return;
                    }
                    if (hit.transform.position.y > FishHook.position.y)
                    {
                        Point_Index = 1;
                    }
                    else
                    {
                        Point_Index = 4;
                    }
                }
                else
                {
                    if (hit.transform.parent.localScale.x < 0)
                    {
                        return;
                    }
                    if (hit.transform.position.y > FishHook.position.y)
                    {
                        Point_Index = 2;
                    }
                    else
                    {
                        Point_Index = 3;
                    }
                }
            }
            else
            {
                if (hit.transform.position.x > FishHook.position.x)
                {
                    if (hit.transform.parent.localScale.x < 0)
                    {
                        return;
                    }
                    if (hit.transform.position.y > FishHook.position.y)
                    {
                        Point_Index = 1;
                    }
                    else
                    {
                        Point_Index = 4;
                    }
                }
                else
                {
                    if (hit.transform.parent.localScale.x > 0)
                    {
                        return;
                    }
                    if (hit.transform.position.y > FishHook.position.y)
                    {
                        Point_Index = 2;
                    }
                    else
                    {
                        Point_Index = 3;
                    }
                }
            }
            // The collider is a child object, so the FishScript and its level are read from its
            // parent.
            int Fish_Level = hit.collider.gameObject.transform.parent.GetComponent<FishScript>().Fish_Level;
            // With Current_Level_Max 5, a level 7 fish is always rejected and a level 6 fish
            // passes only when CanGetPigFish is true. Rejected fish get Pasu_Box_Check.
            if (Point_Index == 0||(Fish_Level> (GameManagerData.gameSave.Current_Level_Max + 1)))
            {
                hit.collider.gameObject.transform.parent.GetComponent<FishScript>().Pasu_Box_Check();
                return;
            }
            if (!GameManager.Instance_.CanGetPigFish)
            {
                if (Fish_Level > (GameManagerData.gameSave.Current_Level_Max))
                {
                    hit.collider.gameObject.transform.parent.GetComponent<FishScript>().Pasu_Box_Check();
                    return;
                }
            }
            
            Point_Index -= 1;
            // The first fish reaching a free slot while the player has no fish and is not going
            // fishing becomes the hooked fish (true). Other fish may still take a free slot with
            // false, and a fish whose slot is already taken gets Pasu_Box_Check.
            if (!Point_SetNums[Point_Index] && !player.IsHaveFish && !player.IsGoFishinng)
            {
                player.IsHaveFish = true;
                hit.collider.gameObject.transform.parent.GetComponent<FishScript>().Swimming_Look(Look_Points[Point_Index], Point_Index, this,true);
               
                Point_SetNums[Point_Index] = true;
            }
            else if (!Point_SetNums[Point_Index])
            {
                hit.collider.gameObject.transform.parent.GetComponent<FishScript>().Swimming_Look(Look_Points[Point_Index], Point_Index,this,false);
                Point_SetNums[Point_Index] = true;
            }
            else 
            {
                hit.collider.gameObject.transform.parent.GetComponent<FishScript>().Pasu_Box_Check();
            }
        }
    }

    public void ScareAwayFish()
    {
        Rotate_FishHook.gameObject.SetActive(false);
        for (int i = 0; i < fishScripts.Count; i++)
        { 
            fishScripts[i].Scare_Away();
        }
       
        fishScripts.Clear(); //清除数据;
        // Frees all four slots so the next cast can fill them again.
        for (int i = 0; i < Point_SetNums.Count;i++) 
        {
            Point_SetNums[i] = false;
        }
    }
   

    #region IE方法
    /// <summary>
    /// The line is forced to width 2 and grows 4 units per step until it reaches a quarter of
    /// Origin_Up_Line. The rope is then lengthened to 1.5, and growth continues at 18 units per
    /// step. With Origin_Up_Line 400, the slow phase stops at 100. Because these are do-while
    /// loops, each phase runs at least one step and can overshoot by up to one increment.
    /// </summary>
    public IEnumerator IE_Reset_Line()
    {
        do
        {
            transform.GetComponent<RectTransform>().sizeDelta = new Vector2(2, transform.GetComponent<RectTransform>().sizeDelta.y + 4);
            Get_Fish_InitLine();
            yield return new WaitForSeconds(0.01f);
        }
        while (transform.GetComponent<RectTransform>().sizeDelta.y < Origin_Up_Line/4);
        ropeCursor.ChangeLength(1.5f);
        do
        {
            transform.GetComponent<RectTransform>().sizeDelta = new Vector2(2, transform.GetComponent<RectTransform>().sizeDelta.y + 18);
            Get_Fish_InitLine();
            yield return new WaitForSeconds(0.01f);
        }
        while (transform.GetComponent<RectTransform>().sizeDelta.y < Origin_Up_Line);
   
        yield return null;
    }

    /// <summary>
    /// 渔夫抬钩IE方法
    /// </summary>
    public IEnumerator IE_Initial_Line()
    {
        // The line shrinks 7 units per step through the 200, 120 and 59.84 thresholds, and the
        // rope shortens to 1, 0.6 and then 0.3 at each one. Each do-while phase takes at least one
        // step, even if the line is already below its threshold.
        do
        {
            transform.GetComponent<RectTransform>().sizeDelta = new Vector2(2, transform.GetComponent<RectTransform>().sizeDelta.y - 7);
            Get_Fish_InitLine();
            yield return new WaitForSeconds(0.01f);
        }
        while (transform.GetComponent<RectTransform>().sizeDelta.y > 200);
        ropeCursor.ChangeLength(1);
        do
        {
            transform.GetComponent<RectTransform>().sizeDelta = new Vector2(2, transform.GetComponent<RectTransform>().sizeDelta.y - 7);
            Get_Fish_InitLine();
            yield return new WaitForSeconds(0.01f);
        }
        while (transform.GetComponent<RectTransform>().sizeDelta.y > 120);
        ropeCursor.ChangeLength(0.6f);
        do
        {
            transform.GetComponent<RectTransform>().sizeDelta = new Vector2(2, transform.GetComponent<RectTransform>().sizeDelta.y - 7);
            Get_Fish_InitLine();
            yield return new WaitForSeconds(0.01f);
        }
        while (transform.GetComponent<RectTransform>().sizeDelta.y > 59.84f);
        ropeCursor.ChangeLength(0.3f);
        yield return null;
    }
    #endregion
}
