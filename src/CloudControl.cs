/*
 * Endlessly slides each listed cloud from its local X position to the mirrored value.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CloudControl : LL_Framework.LL_MethodManager
{
    public List<Transform> Clouds;
    void Start()
    {
        MoveCloud();
    }
    public void MoveCloud()
    {
        for (int i = 0; i < Clouds.Count; i++)
        {
            // Each cloud takes 50 to 99 seconds per pass; e.g. x=30 glides to -30, then restarts
            // from 30.
            Clouds[i].DOLocalMoveX(-Clouds[i].localPosition.x, Random.Range(50, 100)).SetLoops(-1);
        }
    }
    void Update()
    {

    }
}
