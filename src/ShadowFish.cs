/*
 * Sends every listed shadow back and forth across its parent's local origin without end. Each leg
 * flips the shadow horizontally and tweens x to its mirror, for example from 200 to -200, over 50
 * to 99 seconds, then starts the next leg.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 控制阴影鱼挂载来回移动的
/// </summary>
public class ShadowFish : MonoBehaviour
{
    public List<Transform> Shadows;
    void Start()
    {
        MoveShadow();

    }
    public void MoveShadow()
    {
        for (int i = 0; i < Shadows.Count; i++)
        {
            ShadowReturn(Shadows[i]);
        }
    }
    public void ShadowReturn(Transform Fish_Shadow)
    {
        Fish_Shadow.localScale = new Vector3(-Fish_Shadow.localScale.x, 1);
        Fish_Shadow.DOLocalMoveX(-Fish_Shadow.localPosition.x, Random.Range(50, 100))
         .OnComplete(() =>
            {
                ShadowReturn(Fish_Shadow);
            });
    }
    void Update()
    {
        
    }
}
