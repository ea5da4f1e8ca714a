using UnityEngine;

public class K_Sell_Message : RSButton2D {
    public GameObject message;
    public GameObject closeMessage;
    public GameObject text;
    public Sprite[] images;
    private bool canSell;

    public override void Start()
    {
        // An empty sound name is set because this button plays sound_sell itself.
        soundName = "";

    }
    public override void touchUpButton()
    {
        AudioClip audio = Resources.Load("sound_sell") as AudioClip;
        Background_Sound_Control.instance.PlaySound(audio);
        canSell = true;
        var soldiers = GameLoader.instance.saveData.GetSolderList();
        Soldier soldier = null;
        int sellNumber;
        // The last soldier with a matching SN wins. If none matches, nothing is sold.
        for (int i = 0; i < soldiers.Count; i++)
        {
            if (soldiers[i].SN == K_Data.sellSn)
            {
                soldier = soldiers[i];
            }
        }
        Soldier[] party = GameLoader.instance.saveData.GetParty();
        // A soldier that is still in the party is kept in the list.
        for (int i = 0; i < party.Length; i++)
        {
            if (party[i] != null && party[i].SN == K_Data.sellSn)
            {
                canSell = false;
            }

        }
        // A soldier that is sold pays its SellCoin; a party member is neither sold nor paid for.
        if (canSell && soldier != null)
        {
            sellNumber = soldier.SellCoin;
            B_Coin_Control.instance.setMoney(sellNumber);
            soldiers.Remove(soldier);
            GameLoader.instance.SaveData();
            K_ScrollItemScript.instance.GenerateObjects();
        }
            // Both dialogs are hidden off-screen whether or not the soldier was removed.
            message.transform.position = new Vector3(20, 0, 20);
            closeMessage.transform.position = new Vector3(20, 0, 20);
            closeMessage.GetComponent<K_Soldier_Data>().DestroyPre();
    }
}
