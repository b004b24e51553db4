/*
 * Keeps a Spine fish swimming endlessly inside a pond rect. Start picks a random target. Swimming
 * then plays an idle animation, turns the fish to face its heading and tweens it to the target.
 * When that tween completes, it picks the next target, so the loop never stops.
 */
using DG.Tweening;
using UnityEngine;
using Spine;
using Spine.Unity;
public class FishInTank_Script : MonoBehaviour
{
    public RectTransform Fish_Width_Height;
    public RectTransform Pond_Width_Height;
    public SkeletonGraphic Anim;
    string[] Anim_Names = {"Bite", "Idle01" , "Idle02", "Struggle" };
    public void Start()
    {
        Swim_Point();
    }
    public void Swim_Point()
    {
        // Half the spare width: with a pond 800 wide and a fish 200 wide, target x ranges from
        // -300 to 300.
        float Width_Distance =
           (Pond_Width_Height.rect.width - Fish_Width_Height.rect.width) / 2;
        float Height_Distance =
            (Pond_Width_Height.rect.height - Fish_Width_Height.rect.height) / 2;
        Vector2 Aim_Pos = new Vector2(Random.Range(Width_Distance, -Width_Distance),              //随机点移动
            Random.Range(Height_Distance, -Height_Distance));
        Swimming(Aim_Pos,1);
    }
    public void Swimming(Vector2 Aim_Pos,float speed)
    {
        // The integer range 1 to 3 excludes 3, so only Idle01 or Idle02 play.
        Anim.AnimationState.SetAnimation(0, Anim_Names[Random.Range(1,3)], true);
        if (transform.localPosition.x < Aim_Pos.x)                  //鱼向右移
        {
            transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y);
        }
        else
        {
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y);
        }
        float duration = 0;
        // Targets more than 360 units away horizontally get the longer swim of 6 to 12 seconds.
        if (Mathf.Abs(transform.localPosition.x - Aim_Pos.x) > 360)         //计算到随机点的时间
        {
            duration = Random.Range(6f, 12f);
        }
        else
        {
            duration = Random.Range(3f, 6f);
        }
        transform.DOLocalMove(Aim_Pos, duration* speed).OnComplete(() =>
        {
            Swim_Point();
        });
    }
   
}
