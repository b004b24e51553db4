/*
 * Animates the fishing rod's response to each catch outcome with DOTween. PickFish chooses by
 * FishType: it moves the IK point to one of the Rod_Curve_Degree poses and rotates or resizes the
 * Line_Up line. Caught fish go through the Finish_Rod coroutine, which sells the fish, reels the
 * line in and then calls PickFish(Normal) to put the rod back at rest. Fish_Catch_Bait bobs the
 * rod and then returns control through a callback. The tween field holds the endless sway started
 * for small and pig fish, so that later outcomes can kill it.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class FishingRod : LL_Framework.LL_MethodManager
{
    public Transform Rod_IK_Point;
    public List<Transform> Rod_Curve_Degree = new List<Transform>();
    public Line_Script Line_Up;
    float TakeUp_Line_Down = 8;
    float TakeUp_Line_Up = 10;
    public Vector3 Origin_Size;
    public Tween tween;
    public Tween tween_02;
    public Transform New_Hook;
    public Transform GoFishPrat0;
    public Transform GoFishPrat1;

    public Animator Ani;
    void Start()
    {
        // Start captures the line's starting size so that the NoFish case can restore it later.
        Origin_Size = Line_Up.GetComponent<RectTransform>().sizeDelta;
    }

    private void LateUpdate()
    {
        // This runs in LateUpdate, after every Update call, so the hook follows the bait's final
        // position for the frame.
        New_Hook.position = Line_Up.Bait.position;
    }
    /// <summary>
    /// Most durations are divided by Game_Speed_Multiple_, so a 0.5 s step takes 0.25 s at
    /// multiplier 2. The Normal case uses neither fishType's fish nor the player, which is why
    /// callers can pass null for both.
    /// </summary>
    public void PickFish(FishType fishType,PlayerControl player,FishScript Troll_fish)
    {
        switch (fishType)
        {
            case FishType.Normal:
                // This stops any running sway loop and returns the IK point to rest pose 0 in a
                // fixed 0.2 s, which is not scaled by game speed.
                tween.Kill();
                tween_02.Kill();
                Rod_IK_Point.DOLocalMove(Rod_Curve_Degree[0].localPosition, 0.2f);
                break;
            // Both landing cases share the same coroutine, and they need a non-null fish and
            // player.
            case FishType.Get_Fish_Stand:
                StartCoroutine(Finish_Rod(Troll_fish,player));
                break;
            case FishType.Get_Fish_Sit:
                StartCoroutine(Finish_Rod(Troll_fish,player));
                break;
            case FishType.NoFish:
                tween.Kill();
                tween_02.Kill();
                Rod_IK_Point.DOLocalMove(Rod_Curve_Degree[0].localPosition, 0.2f);
                // This restores the line length captured in Start, then puts the hook back at the
                // line's end.
                Line_Up.GetComponent<RectTransform>().sizeDelta = Origin_Size;
                Line_Up.Get_Fish_InitLine();
                //转头方法
                transform.parent.DOLocalRotate(new Vector3(0, 0,- 54),0.5f/ GameManager.Instance_.Game_Speed_Multiple_ ).OnComplete(() => {
                    transform.parent.DOLocalRotate(new Vector3(0, 0, 0), 0.5f/ GameManager.Instance_.Game_Speed_Multiple_).OnComplete(() => {

                    });
                });
                // The line spins away and is deactivated when the spin ends, so it stays hidden
                // until something reactivates it.
                Line_Up.transform.DOLocalRotate(new Vector3(0, 0,- 300), 0.5f / GameManager.Instance_.Game_Speed_Multiple_).OnComplete(() => {
                    Line_Up.gameObject.SetActive(false);
                });
                break;
            case FishType.small:
                // For a small fish the rod bends to pose 3 over one scaled second.
                Rod_IK_Point.DOLocalMove(Rod_Curve_Degree[3].localPosition, 1/ GameManager.Instance_.Game_Speed_Multiple_);
                Line_Up.transform.DOLocalRotate(new Vector3(0, 0, -111), 0.5f / GameManager.Instance_.Game_Speed_Multiple_).OnComplete(() => {
                    // Once the line reaches -111, it swings between -111 and -131 without end. The
                    // loop is stored in tween so that later outcomes can kill it, and the fish's
                    // stamina logic starts at the same moment.
                    tween = Line_Up.transform.DOLocalRotate(new Vector3(0, 0, -131), 1/ GameManager.Instance_.Game_Speed_Multiple_).SetLoops(-1, LoopType.Yoyo);
                    Troll_fish.Fish_Stamina();
                });
                break;
            case FishType.pig:
                // This matches the small case, except that the bend is faster (0.6 s scaled).
                Rod_IK_Point.DOLocalMove(Rod_Curve_Degree[3].localPosition, 0.6f / GameManager.Instance_.Game_Speed_Multiple_);
                Line_Up.transform.DOLocalRotate(new Vector3(0, 0, -111), 0.5f / GameManager.Instance_.Game_Speed_Multiple_).OnComplete(() => {
                    tween = Line_Up.transform.DOLocalRotate(new Vector3(0, 0, -131), 1 / GameManager.Instance_.Game_Speed_Multiple_).SetLoops(-1, LoopType.Yoyo);
                    Troll_fish.Fish_Stamina();
                });


                break;
            default:
                break;
        }
    }

    IEnumerator Finish_Rod(FishScript Troll_fish,PlayerControl player)
    {
        tween.Kill();
        tween_02.Kill();
        Troll_fish.SetCanvas(true);
        // The fish is flipped vertically only when its x scale is not negative. The two-component
        // Vector3 sets z to 0.
        if (Troll_fish.transform.localScale.x >= 0)
        {
            Troll_fish.transform.localScale = new Vector3(Troll_fish.transform.localScale.x, -Troll_fish.transform.localScale.y);
        }
        // The sign of the player's x scale picks the swing direction, +150 or -150 degrees, before
        // the line eases back to 0.
        if (player.transform.localScale.x < 0)
        {
            player.Sell_Fish();
            StartCoroutine(Line_Up.IE_Initial_Line());
            Line_Up.transform.DORotate(new Vector3(0, 0, 150), 1 / GameManager.Instance_.Game_Speed_Multiple_, RotateMode.FastBeyond360).OnComplete(() => {
                Line_Up.transform.DORotate(new Vector3(0, 0, 0), 2 / GameManager.Instance_.Game_Speed_Multiple_, RotateMode.Fast);
            });
            player.fishingRod.PickFish(FishType.Normal, null, null);
        }
        else
        {
            player.Sell_Fish();
            StartCoroutine(Line_Up.IE_Initial_Line());
            Line_Up.transform.DORotate(new Vector3(0, 0, -150), 1 / GameManager.Instance_.Game_Speed_Multiple_, RotateMode.Fast).OnComplete(() => {
                Line_Up.transform.DORotate(new Vector3(0, 0, 0), 2 / GameManager.Instance_.Game_Speed_Multiple_, RotateMode.Fast);
            });
            player.fishingRod.PickFish(FishType.Normal, null, null);
        }
        Troll_fish.Anim.AnimationState.SetAnimation(0, "Idle01", true);

        // The coroutine waits one frame before Get_Fish runs.
        yield return null;
        player.Get_Fish();
    }

    public void Fish_Catch_Bait(Action<PlayerControl> Call_Back,PlayerControl player)
    {
        // Four yoyo loops go down, up, down and up, so the rod ends at its start pose; at
        // multiplier 1 this takes 4 × 0.3 = 1.2 s before the callback runs.
        Rod_IK_Point.DOLocalMove(Rod_Curve_Degree[1].localPosition, 0.3f / GameManager.Instance_.Game_Speed_Multiple_).SetEase(Ease.OutCubic).SetLoops(4, LoopType.Yoyo).OnComplete(() =>
        {
            Call_Back(player);
        });
    }
    #region 系统方法
    public void GetMessage(string FishRod_Str)
    {
        // The given string is forwarded with this rod's GameObject to the inherited ReplaceSpine.
        ReplaceSpine(FishRod_Str, gameObject);

    }
    #endregion
}
