/*
 * Removes the selected soldier from the party. Every slot whose SN equals K_Data.sellSn is cleared
 * and its model destroyed. The party is then saved, the scroll list rebuilt and the message moved
 * to (20, 0, 20).
 */
using UnityEngine;

public class K_LeaveTeam : RSButton2D {

    public GameObject message;
    public Sprite[] images;

    public override void Start()
    {
        string local = System.Enum.GetName(typeof(SystemLanguage), Application.systemLanguage);

        // Any Chinese variant, such as ChineseSimplified or ChineseTraditional, shows images[0];
        // every other language shows images[1].
        if (local.StartsWith("Chinese"))
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = images[0];
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = images[1];
        }
    }
    public override void touchUpButton()
    {
        Soldier[] party = GameLoader.instance.saveData.GetParty();
        for (int i = 0; i < party.Length; i++)
        {
            if (party[i] != null && party[i].SN == K_Data.sellSn)
            {
                party[i] = null;
                K_PartyData.instance.DestroyParty(i);
            }
        }
        GameLoader.instance.saveData.SaveParty(party);
        GameLoader.instance.SaveData();
        K_ScrollItemScript.instance.GenerateObjects();
        message.transform.position = new Vector3(20,0,20);
        message.GetComponent<K_Soldier_Data>().DestroyPre();
    }

}
