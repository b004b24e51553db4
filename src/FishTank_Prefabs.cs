using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One aquarium slot; Aquarium_Panel fills it when the fish is unlocked, and its button then shows
/// that fish's detail.
/// </summary>
public class FishTank_Prefabs : MonoBehaviour
{
    public Text FISH_Name;
    public Image Fish_Img;
    public Text InCome_Coin;
    public Image LOCK_Img;
    public string Describe;
    public Button FishTank_Btn;
    public double Coin_M;
    public float RMB_M;

    void Awake()
    {
        // Locked until Aquarium_Panel.Refresh_Tank_Value turns the button on.
        FishTank_Btn.gameObject.SetActive(false);
        FishTank_Btn.onClick.AddListener(() =>
        {
            GameManager.Instance_.aquarium_panel.Show_POP(Fish_Img.sprite, Describe, FISH_Name.text,
                Fish_Img.rectTransform, Coin_M, RMB_M);
        });
    }
}
