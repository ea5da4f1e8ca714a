/*
 * Stages an onigiri purchase paid in t_coin. Start reads the price coin_o_item_1 and displays it.
 * A tap sets typevalue 2 on the Currency object's B_Coin_Control, which C_But_Buy routes to
 * setOnigiri, then spawns the confirmation message and fills in amount 10, the price and the icon.
 * addvalue and the negated lessvalue stay staged until the purchase is confirmed.
 */
using UnityEngine;

public class C_Onigiri_But1 : RSButton2D
{
    public GameObject message;
    public GameObject text_Obj;
    public Sprite x_coin;

    int cost;
    public override void Start()
    {
        cost = Generator.GetStoreParameters().coin_o_item_1;
        text_Obj.GetComponent<IntForImage>().value = cost;
    }

    public override void touchUpButton()
    {
        GameObject curObj = GameObject.Find("Currency(Clone)");
        (curObj.GetComponent<B_Coin_Control>()).typevalue = 2;
        GameObject mess = (GameObject)Instantiate(message, new Vector3(0, 0, 15), Quaternion.identity);
        mess.transform.parent = curObj.transform;

        //set text
        Transform[] nums = mess.GetComponentsInChildren<Transform>();
        // Values are staged only if the message has children named Add_Text and Less_Text.
        foreach (Transform trans in nums)
        {
            if (trans.name.Equals("Add_Text"))
            {
                TextMesh addText = (TextMesh)trans.GetComponent(typeof(TextMesh));
                addText.text = "10";
                (curObj.GetComponent<B_Coin_Control>()).addvalue = 10;
            }
            if (trans.name.Equals("Less_Text"))
            {
                TextMesh lessText = (TextMesh)trans.GetComponent(typeof(TextMesh));
                lessText.text = "" + cost;
                (curObj.GetComponent<B_Coin_Control>()).lessvalue = cost * -1;
            }
            if (trans.name.Equals("Item_Add"))
            {
                trans.GetComponent<SpriteRenderer>().sprite = x_coin;
            }
        }
    }
}
