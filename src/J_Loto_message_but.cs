/*
 * Closes the toy-roulette result when the button is released. It stops the roulette sound, plays
 * every child named bgm_store under the shop clone, refreshes the coin count, then destroys the
 * roulette clone and the message object.
 */
using UnityEngine;

public class J_Loto_message_but : RSButton2D {
    public GameObject j_loto;  // j_loto prefab
    public GameObject j_message;  // j_message prefab
    public GameObject loto_message_sound;
    public override void touchUpButton()
    {
        //停止 玩具輪盤背景音樂
        loto_message_sound.GetComponent<AudioSource>().Stop();
        //轉回背景音樂
        GameObject shop = GameObject.Find("c_shop(Clone)");
        Transform[] shop_trans = shop.GetComponentsInChildren<Transform>();
        foreach (Transform trans in shop_trans)
        {
            Debug.Log("bgm_store = " + trans.name);
            if (trans.name.Equals("bgm_store"))
            {
                Debug.Log("bgm_store stop");
                trans.GetComponent<AudioSource>().Play();
            }
        }

        // Replaces the inspector value with the live clone, looked up by name; Find returns null
        // if no such clone exists.
        j_loto = GameObject.Find("j_loto(Clone)");

        //金幣數量重新設定
        B_Coin_Control.instance.CheckCurrency();
        // j_loto擲骰子UI 刪除
        Destroy(j_loto);
        //刪除自己
        Destroy(j_message);
    }
}
