/*
 * Starts the toy roulette when the button is released. It spawns the message prefab under the
 * Currency clone and swaps the roulette sound for every child named sound_bonus. It then plays the
 * j_loto state on the first Animator of j_loto.
 */
using UnityEngine;

public class J_Toy_But : RSButton2D {

    public GameObject j_loto;  // j_loto prefab
    public GameObject j_message;  // j_message prefab
    public GameObject loto_sound;

    public override void touchUpButton()
    {
        //將j_loto和玩具一起轉的Message加到Currency(Clone) 順便取得Instanitate的GameObject 宣告成go
        GameObject go = (GameObject)Instantiate(j_message, new Vector3(0, 0, 5), Quaternion.identity);
        //Instantiate的物件附在Currency(Clone)底下
        GameObject parent = GameObject.Find("Currency(Clone)");
        // If no Currency(Clone) exists, parent is null and this line throws.
        go.transform.parent = parent.transform;

        //輪盤背景聲音停止
        loto_sound.GetComponent<AudioSource>().Stop();

        //恭喜獲得玩具音效
        Transform[] all_trans = go.GetComponentsInChildren<Transform>();
        //找到sound_bonus的Transform，目的是不想宣告一個變數="go裡面的sound_bonus" 而設計的
        foreach (Transform trans in all_trans)
        {
            if (trans.name.Equals("sound_bonus"))
            {
                trans.GetComponent<AudioSource>().Play();
            }
        }


        //j_loto擲骰子動畫
        Animator[] anim = j_loto.GetComponents<Animator>();
        // Only the first Animator is used; the array must be non-empty or indexing throws.
        anim[0].Play("j_loto");
    }
}
