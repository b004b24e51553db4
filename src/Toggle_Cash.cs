/*
 * Reports a withdraw tier's selection to its panel. When the toggle turns on, it climbs the
 * parents to the nearest object with HB_Withdraw_Panel and calls ChoseMoney with this component's
 * index in that panel's toggles list; turning off does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One withdraw tier on HB_Withdraw_Panel; choosing its toggle selects the tier.
/// </summary>
public class Toggle_Cash : MonoBehaviour
{
    public Toggle toggle_self;
    public Text Times;
    public Text Money;
    public Transform Cash_Money_Third_Trans;

    void Awake()
    {
        toggle_self.onValueChanged.AddListener(isOn =>
        {
            if (!isOn) return;
            Transform t = transform;
            while (t.GetComponent<HB_Withdraw_Panel>() == null)
            {
                t = t.parent;
            }
            HB_Withdraw_Panel panel = t.GetComponent<HB_Withdraw_Panel>();
            panel.ChoseMoney(panel.toggles.IndexOf(this));
        });
    }

    public void Init_Money(string money)
    {
        Money.text = money;
    }
}
