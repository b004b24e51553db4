/*
 * Declares an empty DataManager and a record holding one scene ID.
 */
using Newtonsoft.Json;
using UnityEngine;

public class DataManager {

    
   
}
public class MyGameSaveScene
{
    public int Scene_ID;
}
