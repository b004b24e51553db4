/*
 * Tracks a pointer hold on this UI element: pointer down starts the hold, pointer up or exit ends
 * it, and Update clears FirstPress once the hold passes delay, then sets it again after release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LongPress : MonoBehaviour, IPointerDownHandler,IPointerUpHandler,IPointerExitHandler
{
    private float delay = .02f;
    private bool isDown = false;
    private float lastIsDownTime;
    public bool FirstPress = true;
    void Update()
    {
        if (isDown)
        {
            // With delay at 0.02, FirstPress turns false on the first frame more than 0.02 seconds
            // after the press, and the timer then restarts.
            if (Time.time - lastIsDownTime > delay)
            {
                if (FirstPress) {
                    FirstPress = false;
                }
                lastIsDownTime = Time.time;
            }
        }
        else {
            if (!FirstPress) {
                FirstPress = true;
            }
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
        lastIsDownTime = Time.time;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
    }
    public void OnPointerExit(PointerEventData eventData) {
        isDown = false;
    }
}
