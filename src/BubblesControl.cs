/*
 * Every few seconds one bubble, chosen at random, moves 50 units up and to the right and then back
 * again.
 */
using DG.Tweening;
using LL_Framework;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class BubblesControl : LL_MethodManager
{
    public float intervalTimes = 2;
    public List<Transform> Bubbles;
    public float Times;
    void Update()
    {
        Times += Time.deltaTime;
        if (Times >= intervalTimes)
        {
            Times = 0;
            // Integer Random.Range excludes the maximum, so the next wait is 2 or 3 seconds.
            intervalTimes = Random.Range(2, 4);
            int temp = Random.Range(0, Bubbles.Count);
            Bubbles [temp].DOLocalMove(new Vector3(Bubbles[temp].localPosition.x + 50,
                Bubbles[temp].localPosition.y + 50), 0.5f).SetLoops(2, LoopType.Yoyo);

        }

    }

}
