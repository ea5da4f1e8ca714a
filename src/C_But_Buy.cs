/*
 * Confirms a purchase staged on the Currency object's B_Coin_Control by the shop buttons. It
 * checks that the t_coin balance plus the negative lessvalue stays at zero or above, then applies
 * the purchase according to typevalue. Type 1 adds money and type 2 adds onigiri. Type 3 adds a
 * new toy soldier, opens the lotto object, swaps the store music for the lotto music and, at toy
 * star level 3, counts the purchase in PlayerPrefs. Afterwards the message object is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class C_But_Buy : RSButton2D
{
    public GameObject message;
    public GameObject loto;

    public override void Start()
    {
        // This button plays its success or rejection sound itself inside touchUpButton.
        soundName = string.Empty;
    }

    public override void touchUpButton()
    {
        GameObject currency = GameObject.Find("Currency(Clone)");

        int type = currency.GetComponent<B_Coin_Control>().typevalue;
        int add = currency.GetComponent<B_Coin_Control>().addvalue;
        int less = currency.GetComponent<B_Coin_Control>().lessvalue;

        if (currency != null)
        {
            // less is stored as a negative price. A balance of 50 with a price of 80 gives 50 +
            // -80 = -30, so the purchase is refused.
            if ((GameLoader.instance.saveData.TCoin + less) >= 0)
            {
                AudioClip sound = Resources.Load("sound_sell") as AudioClip;
                Background_Sound_Control.instance.PlaySound(sound);
                switch (type)
                {
                    // setMoney gets the positive amount and setT_Coin the negative price, and the
                    // save is written after both.
                    case 1:
                        B_Coin_Control.instance.setMoney(add);
                        B_Coin_Control.instance.setT_Coin(less);
                        GameLoader.instance.SaveData();
                        break;
                    case 2:
                        currency.GetComponent<B_Coin_Control>().setOnigiri(add);
                        currency.GetComponent<B_Coin_Control>().setT_Coin(less);
                        GameLoader.instance.SaveData();
                        break;
                    
                    case 3://buy toy
                        currency.GetComponent<B_Coin_Control>().setT_Coin(less);
                        // The soldier list is read, extended and written back so SaveData persists
                        // the new toy.
                        List<Soldier> list = GameLoader.instance.saveData.GetSolderList();
                        Soldier newSoldier = new Soldier(J_ToyStar.role_Toy);
                        list.Add(newSoldier);
                        GameLoader.instance.saveData.SetSoldierList(list);
                        GameLoader.instance.SaveData();

                        GameObject mess = (GameObject)Instantiate(loto, new Vector3(0, 0, 10), Quaternion.identity);
                        Transform[] trans = mess.GetComponentsInChildren<Transform>();
                        foreach (Transform child in trans)
                        {
                            // When the lotto music child is found, the bgm_store source under
                            // c_shop(Clone) is stopped so only the lotto music plays.
                            if (child.name.Equals("bgm_lotto"))
                            {
                                child.GetComponent<AudioSource>().Play();

                                GameObject shopObj =  GameObject.Find("c_shop(Clone)");
                                Transform[] shopTrans = shopObj.GetComponentsInChildren<Transform>();
                                foreach (Transform tran in shopTrans)
                                {
                                    if (tran.name.Equals("bgm_store"))
                                    {
                                        Debug.Log("bgm_store stop");
                                        tran.GetComponent<AudioSource>().Stop();
                                    }
                                }
                            }
                        }

                        // ToyCount is stored encrypted. A missing value, or one that fails to
                        // decrypt or parse, restarts the count at 0.
                        if (J_ToyStar.Toy_Star == 3)
                        {
                            string count = PlayerPrefs.GetString("ToyCount", null);
                            int c = 0;
                            if (count != null)
                            {
                                try
                                {
                                    c = int.Parse(DecrypTime(count));
                                }
                                catch (System.Exception)
                                {
                                    c = 0;
                                }
                            }
                            c++;
                            // From the third counted purchase on, goal20 is requested on every
                            // purchase, because the count keeps growing past 3.
                            if (c >= 3)
                            {
                                Debug.Log("toycount = " + c);
                                GameLoader.instance.GetGoalBonus("goal20", true);
                            }
                            PlayerPrefs.SetString("ToyCount", EncrypTime(c + ""));
                        }
                        break;
                }
            }
            else
            {
                // Uses the same argument 1 that C_Buy_Bear passes for a t_coin shortfall.
                GameLoader.instance.CostNotEnough(1);
                AudioClip sound = Resources.Load("sound_but_no") as AudioClip;
                Background_Sound_Control.instance.PlaySound(sound);
            }
        }
        Destroy(message);
    }

    /// <summary>
    /// Both helpers use PlayerData.AESKey, so a stored count can only be read back with that same
    /// key.
    /// </summary>
    private string EncrypTime(string text)
    {
        return AES256Coder.AES256Encrypt(PlayerData.AESKey, text);
    }

    private string DecrypTime(string text)
    {
        return AES256Coder.AES256Decrypt(PlayerData.AESKey, text);
    }
}
