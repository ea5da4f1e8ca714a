/*
 * Trigger zone on a hero that keeps HeroMove.isHear03Hide set while an enemy army or air collider
 * is in range and swaps the hero's animation between walking and hiding poses. Enter raises the
 * flag and refreshes the animation; Stay tracks the nearest enemy by horizontal distance in
 * attObject and attDis; Exit by that enemy clears the flag and resets the distance. After a reset
 * the parent is moved up and back down by 0.01, leaving its position unchanged.
 */
using UnityEngine;

public class Hero03_Hide : MonoBehaviour
{
    public Animator playerAnim;
    HeroMove hearMoveCon;
    GameObject attObject;
    /// <summary>
    /// Starts at 1000 so any enemy nearer than that in x becomes the target on the first Stay.
    /// </summary>
    float attDis = 1000f;
    // Start is called before the first frame update
    void Start()
    {
        hearMoveCon = GameObject.Find("HearMoveCon").GetComponent<HeroMove>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "en_collider_army"|| other.tag== "en_collider_air")
        {
            hearMoveCon.isHear03Hide = true;
            checkMoveAnime();
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "en_collider_army" || other.tag == "en_collider_air")
        {
            hearMoveCon.isHear03Hide = true;

            //如果有兩個在範圍內 要比較距離
            float dis;
            Vector3 other_axis = other.transform.position;

            dis = Mathf.Abs(other_axis.x - transform.position.x);//取絕對值
            // attDis is refreshed from the current target on each call, so another collider wins
            // only if it is nearer in x right now: with the target at 3 and another enemy at 2,
            // the second takes over and attDis becomes 2.
            if (dis < attDis)
            {
                attObject = other.gameObject;//設定攻擊目標
            }


            // A destroyed target compares equal to null under Unity's object rules, and this
            // branch clears hiding without calling checkMoveAnime.
            if (attObject != null)
            {
                attDis = Mathf.Abs(attObject.transform.position.x - transform.position.x);
            }
            else
            {
                print("物件已消失");
                hearMoveCon.isHear03Hide = false;
                attDis = 1000;

                transform.parent.Translate(0, 0.01f, 0);
                transform.parent.Translate(0, -0.01f, 0);//人移動 用radius surface 更新資訊
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Only an exit by the current target, army or air, ends hiding.
        if ((other.tag == "en_collider_army" || other.tag == "en_collider_air") && attObject == other.gameObject)
        {
            hearMoveCon.isHear03Hide = false;
            checkMoveAnime();
            attDis = 1000;

            transform.parent.Translate(0, 0.01f, 0);
            transform.parent.Translate(0, -0.01f, 0);//人移動 用radius surface 更新資訊
        }
    }

    public void checkMoveAnime()
    { //檢查是否移動，有則給動作，無則給站姿
        switch (hearMoveCon.moveMode)
        {
            // isSta is set true only for left movement; right and standing set it false.
            case "left":
                playerAnim.SetBool("isSta", true);
                if (!hearMoveCon.isHear03Hide)
                {
                    playerAnim.SetTrigger("go_back");
                }
                else
                {
                    playerAnim.SetTrigger("hide_back");
                }
                break;
            case "right":
                playerAnim.SetBool("isSta", false);
                if (!hearMoveCon.isHear03Hide)
                {
                    playerAnim.SetTrigger("go_forward");
                }
                else
                {
                    playerAnim.SetTrigger("hide_forward");
                }
                break;
            case "sta":
                playerAnim.SetBool("isSta", false);
                if (!hearMoveCon.isHear03Hide)
                {
                    playerAnim.SetTrigger("sta");
                }
                else
                {
                    playerAnim.SetTrigger("hide_sta");
                }
                break;
            default:
                print("錯誤");
                break;
        }
    }
}
