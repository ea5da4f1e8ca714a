/*
 * Confirms an upgrade purchase staged on B_Coin_Control by the upgrade buttons. typevalue picks
 * the balance (0 coin, 1 t_coin), lessvalue is the negative cost, and bearvalue picks which level
 * to raise. If the balance covers the cost, the charge is saved, the chosen level is incremented
 * and saved, each upgrade button under the Currency object reruns Setup, and the four level number
 * displays are redrawn. Otherwise a not-enough notice and a rejection sound play. The message
 * object is destroyed at the end.
 */
using UnityEngine;

public class C_Buy_Bear : RSButton2D
{
    public GameObject message;
    bool isEnoughMoney;
    public override void Start()
    {
        soundName = string.Empty;
    }
    public override void touchUpButton()
    {
        int type = (B_Coin_Control.instance).typevalue;
        int value = (B_Coin_Control.instance).lessvalue;
        int bearType = (B_Coin_Control.instance).bearvalue;

        if (type == 0)
        {
            // value is negative. A Coin balance of 120 with value -100 leaves 20 and passes; a
            // balance of 90 would fail.
            if (GameLoader.instance.saveData.Coin + value >= 0)
            {
                (B_Coin_Control.instance).setMoney((B_Coin_Control.instance).lessvalue);
                GameLoader.instance.SaveData();
                isEnoughMoney = true;
            }
            else
            {
                // The argument passed to CostNotEnough matches the currency checked: 0 for coin
                // here, 1 for t_coin below.
                GameLoader.instance.CostNotEnough(0);
                isEnoughMoney = false;
            }
        }
        else if (type == 1)
        {
            if (GameLoader.instance.saveData.TCoin + value >= 0)
            {
                (B_Coin_Control.instance).setT_Coin((B_Coin_Control.instance).lessvalue);
                GameLoader.instance.SaveData();
                isEnoughMoney = true;
            }
            else
            {
                GameLoader.instance.CostNotEnough(1);
                isEnoughMoney = false;
            }
        }

        if (isEnoughMoney)
        {
            {//效果音
                AudioClip sound = Resources.Load("sound_sell") as AudioClip;
                Background_Sound_Control.instance.PlaySound(sound);
            }
            // 1 is staged by C_Bear_Speed and 2 by C_Bear_Max; 3 and 4 raise ArcherTowerLevel and
            // TowerHPLevel.
            switch (bearType)
            {
                case 1:
                    GameLoader.instance.saveData.EnergyGenSpeedLevel = GameLoader.instance.saveData.EnergyGenSpeedLevel + 1;
                    break;
                case 2:
                    GameLoader.instance.saveData.EnergyMaxLevel = GameLoader.instance.saveData.EnergyMaxLevel + 1;
                    break;
                case 3:
                    GameLoader.instance.saveData.ArcherTowerLevel = GameLoader.instance.saveData.ArcherTowerLevel + 1;
                    break;
                case 4:
                    GameLoader.instance.saveData.TowerHPLevel = GameLoader.instance.saveData.TowerHPLevel + 1;
                    break;
            }
            // This second save persists the raised level; the charge was already saved above.
            GameLoader.instance.SaveData();
            GameObject curObj = GameObject.Find("Currency(Clone)");
            //set text
            Transform[] nums = curObj.GetComponentsInChildren<Transform>();
            // Buttons are found by child name, so they must keep the names c_coin_bear1 to
            // c_coin_bear4 to be refreshed. Both branches call Setup, which handles the cap of 10
            // itself.
            foreach (Transform trans in nums)
            {
                if (trans.name.Equals("c_coin_bear1"))
                {
                    if (GameLoader.instance.saveData.EnergyGenSpeedLevel < 10)
                    {
                        (trans.GetComponent<C_Bear_Speed>()).Setup();
                    }
                    else
                    {
                        (trans.GetComponent<C_Bear_Speed>()).Setup();
                    }
                }
                if (trans.name.Equals("c_coin_bear2"))
                {
                    if (GameLoader.instance.saveData.EnergyMaxLevel < 10)
                    {
                        (trans.GetComponent<C_Bear_Max>()).Setup();
                    }
                    else
                    {
                        (trans.GetComponent<C_Bear_Max>()).Setup();
                    }
                }
                if (trans.name.Equals("c_coin_bear3"))
                {
                    if (GameLoader.instance.saveData.ArcherTowerLevel < 10)
                    {
                        (trans.GetComponent<C_Tower_Att>()).Setup();
                    }
                    else
                    {
                        (trans.GetComponent<C_Tower_Att>()).Setup();
                    }
                }
                if (trans.name.Equals("c_coin_bear4"))
                {
                    if (GameLoader.instance.saveData.TowerHPLevel < 10)
                    {
                        (trans.GetComponent<C_Tower_Level>()).Setup();
                    }
                    else
                    {
                        (trans.GetComponent<C_Tower_Level>()).Setup();
                    }
                }
            }
            (C_Bear_Speed_Num.instance).updataValueTexture("" + GameLoader.instance.saveData.EnergyGenSpeedLevel);
            (C_Bear_Max_Num.instance).updataValueTexture("" + GameLoader.instance.saveData.EnergyMaxLevel);
            (C_Tower_Att_Number.instance).updataValueTexture("" + GameLoader.instance.saveData.ArcherTowerLevel);
            (C_Tower_Level_Number.instance).updataValueTexture("" + GameLoader.instance.saveData.TowerHPLevel);
        }
        else
        {
            // Only the rejection sound plays; the balance and levels are left unchanged.
            AudioClip sound = Resources.Load("sound_but_no") as AudioClip;
            Background_Sound_Control.instance.PlaySound(sound);
        }
        // Runs on both paths, so the confirmation closes whether or not the upgrade went through.
        Destroy(message);
    }
}
