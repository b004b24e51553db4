/*
 * UIBase subclass whose Refresh only calls the base implementation.
 */
using UnityEngine;

public class TextUI : UIBase
{
    void Start()
    {
 
    }

    void Update()
    {
    }
    public override void Refresh()
    {



        base.Refresh();
    }
}
