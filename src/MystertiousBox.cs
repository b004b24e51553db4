/*
 * A clickable reward box that jumps across the screen. Run_Box rolls a Type from 0 to 9: 0–3 gives
 * the RMB coin reward and 4–9 gives the HB reward, so the odds are 40/60. It shows the matching
 * icon and then tweens a jump to the mirrored position. A click grants the reward, kills the jump,
 * puts the box back at the Origin captured in Start, and notifies Fish_Manager.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MystertiousBox : MonoBehaviour
{
    public Button mystertious_btn;
    public Vector3 Origin;
    public Tween tween;
    public Transform rmb_;
    public Transform hb_;
    int Type;
    // Start is called before the first frame update
    void Start()
    {
        Origin = transform.localPosition;
        mystertious_btn.onClick.AddListener(() =>
        {
            if (Type < 4)
            {
                GameManagerData.gameSave.Coin_Submarine++;
                AdControl.Instance.TimesPoint("money_boat", GameManagerData.gameSave.Coin_Submarine.ToString("0"));
                // The reward shrinks as the saved balance grows: 2000 by default, 20 above
                // 1,850,000 and 5 above 1,900,000. For example, 1,880,000 gives 20.
                float RMB = 2000;
                if (GameManagerData.gameSave.RMB_Cion > 1900000)
                {
                    RMB = 5;
                }
                else if (GameManagerData.gameSave.RMB_Cion > 1850000)
                {
                    RMB = 20;
                }
                GameManager.Instance_.Add_RMB(RMB);

                GameManager.Instance_.Fly_Pop(Fly_Type.RMB, transform.position, Vector2.zero);
            }
            else
            {
                GameManagerData.gameSave.HB_Submarine++;
                AdControl.Instance.TimesPoint("hb_boat", GameManagerData.gameSave.HB_Submarine.ToString("0"));
                // The first three HB boxes grant 10–29 directly, because the integer Random.Range
                // excludes its maximum. Later boxes open the HB_Panel popup instead.
                if (GameManagerData.gameSave.FreeHB < 3)
                {
                    GameManagerData.gameSave.FreeHB++;
                    GameManager.Instance_.Add_HB(Random.Range(10,30), true);
                    GameManager.Instance_.Fly_Pop(Fly_Type.HB, transform.position, Vector2.zero);
                }
                else 
                {
                    GameManager.Instance_.POP_Show_Num = 0;
                    UIManager.Instance.ShowPopip_Queue_LL<HB_Panel>(UIType.PopUp, "HB_Panel","2");
                }
            }
            // Killing the jump stops its OnComplete from running, so Move_MyStertious is called
            // only once, here.
            tween.Kill();
            Reset_mystertious();
            GameManagerData.gameSave.IsOpenMyStertiousBox = true;
            Fish_Manager.Instance_.Move_MyStertious();

        });
    }

    public void Run_Box()
    {
        Type = Random.Range(0, 10);
        if (Type < 4)
        {
            rmb_.gameObject.SetActive(true);
            hb_.gameObject.SetActive(false);
        }
        else
        {
            rmb_.gameObject.SetActive(false);
            hb_.gameObject.SetActive(true);
        }
        // A box starting right of centre gets x scale 1, and one starting elsewhere gets -1.
        if (transform.localPosition.x > 0)
        {
            transform.localScale = new Vector3(1, 1);
        }
        else
        {
            transform.localScale = new Vector3(-1, 1);
        }
        // The target mirrors the start through the parent origin, so (300, -100) goes to (-300,
        // 100). The jump uses power 50, 5 jumps and a 30-second duration.
        tween = transform.DOLocalJump(new Vector2(-transform.localPosition.x,- transform.localPosition.y), 50, 5, 30).OnComplete(() => {
            Fish_Manager.Instance_.Move_MyStertious();
        });
    }


    public void Reset_mystertious() 
    {
        transform.localPosition = Origin;
    }

}
