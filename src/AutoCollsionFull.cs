/*
 * On Awake, sizes the attached BoxCollider2D to this RectTransform's rect, with its offset reset
 * to zero.
 */
using UnityEngine;

public class AutoCollsionFull : MonoBehaviour
{
     

    private void Awake()
    {
        transform.GetComponent<BoxCollider2D>().offset = Vector2.zero;
        transform.GetComponent<BoxCollider2D>().size = transform.GetComponent<RectTransform>().rect.size;
    }

}
