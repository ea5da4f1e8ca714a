/*
 * Attack range trigger on a hero. Stay records the nearest enemy by x distance in attObject, its
 * tag in attTag and the distance in attDis, and allows an attack; Update then starts attFun, which
 * fires the att animation trigger, waits cdTime seconds and clears the permission so the next Stay
 * must grant it again. Exit by the current target, or a target that no longer exists, clears the
 * target state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroAtt : MonoBehaviour
{
    public Animator heroAnim;
    bool isCanAtt = false;
    [HideInInspector]
    public GameObject attObject;
    [HideInInspector]
    public string attTag;
    [HideInInspector]
    public float cdTime;
    /// <summary>
    /// Guards attFun so that only one attack coroutine runs at a time; it is set back only after
    /// the cdTime wait ends.
    /// </summary>
    bool isWaitAtt = true;
    [HideInInspector]
    public float attDis;
    float _attDis = 1000;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (isCanAtt)
        {
            attAction();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "en_collider_army")
        {
            
        }
        else if(other.tag == "en_collider_air"){

        }
            
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "en_collider_army" || other.tag == "en_collider_air")
        {
            isCanAtt = true;
            attTag = other.tag;
            //如果有兩個在範圍內 要比較距離
            float dis;
            Vector3 other_axis = other.transform.position;
            dis = Mathf.Abs(other_axis.x - transform.position.x);//取絕對值
            if (dis < _attDis)
            {
                attObject = other.gameObject;//設定攻擊目標
            }
            if (attObject != null)
            {
                // Recomputed from the current target every call, so a collider replaces it only if
                // it is closer right now; the public attDis mirrors this value.
                _attDis= Mathf.Abs(attObject.transform.position.x - transform.position.x);//人物與目標差距離
                attDis = _attDis;
            }
            else
            {
                _attDis = 1000;
                isCanAtt = false;
                transform.parent.Translate(0, 0.001f, 0);
                transform.parent.Translate(0, -0.001f, 0);//人移動 用radius surface 更新資訊
            }
         
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "en_collider_army"|| other.tag == "en_collider_air")
        {
            if (attObject == other.gameObject)
            { //只有當這兩項的時候 刪除資訊
                attObject = null;
                _attDis = 1000;
                isCanAtt = false;
                transform.parent.Translate(0, 0.001f, 0);
                transform.parent.Translate(0, -0.001f, 0);//人移動 用radius surface 更新資訊
            }
       
        }
    }

    void attAction()
    { //等待攻擊執行完成
        if (isWaitAtt) //執行完成
        {
            isWaitAtt = false;
            StartCoroutine(attFun(cdTime));
        }
    }

    IEnumerator attFun(float attTime)
    {
        heroAnim.SetTrigger("att");

        yield return new WaitForSeconds(attTime);
        isWaitAtt = true;
        isCanAtt = false;
        // Moving the parent up and back by 0.001 leaves its position unchanged, following the same
        // pattern as the Stay and Exit resets.
        transform.parent.Translate(0, 0.001f, 0);
        transform.parent.Translate(0, -0.001f, 0);//人移動 用radius surface 更新資訊

    }

}
