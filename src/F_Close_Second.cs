/*
 * Close button for the second panel. In touchUpButton it rebuilds the f_treasues_list panel from
 * the saved treasure list, then destroys the f_second(Clone) object.
 */
using UnityEngine;
using System.Collections.Generic;

public class F_Close_Second : RSButton2D
{
    public Sprite[] bgSprites;
    public override void Start()
    {
        this.soundName = "sound_but_no";
    }

    public override void touchUpButton()
    {
        List<Treasure> list = GameLoader.instance.saveData.GetTreasureList();
        GameObject f_treasues_list_OB = GameObject.Find("f_treasues_list");
        f_treasues_list_OB.GetComponent<F_Treasues_List>().CreateItem(list.Count, list);
        Destroy(GameObject.Find("f_second(Clone)"));
    }
}
