using UnityEngine;

/// <summary>
/// Has no behaviour beyond the base class.
/// </summary>
public class Double_Income_Show : LL_Framework.LL_BaseMehod
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
