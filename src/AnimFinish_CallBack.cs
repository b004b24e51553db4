/*
 * Relays a callback by sending the message named in str to go, without requiring a receiver.
 */
using UnityEngine;

public class AnimFinish_CallBack : MonoBehaviour
{
    public Transform go;
    public string str;

    public void CallBack() {
        go.SendMessage(str, SendMessageOptions.DontRequireReceiver);
    }

    public void CallBack_Two()
    {
    }
}
