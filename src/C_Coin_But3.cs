/*
 * Stages a 35000 money purchase whose t_coin price comes from coin_b_item_3. Start shows that
 * price, and a tap sets typevalue 1 on B_Coin_Control, spawns the confirmation message under the
 * Currency object, and fills it in. The staged addvalue and the negative lessvalue are what
 * C_But_Buy charges and credits.
 */
using UnityEngine;

public class C_Coin_But3 : RSButton2D {
    public GameObject message;
    public GameObject text_Obj;
    public Sprite x_coin;
    int cost;
    public override void Start()
    {
        cost = Generator.GetStoreParameters().coin_b_item_3;
        text_Obj.GetComponent<IntForImage>().value = cost;
    }

    public override void touchUpButton()
    {
        GameObject curObj = GameObject.Find("Currency(Clone)");
        (curObj.GetComponent<B_Coin_Control>()).typevalue = 1;
        GameObject mess = (GameObject)Instantiate(message, new Vector3(0, 0, 15), Quaternion.identity);
        mess.transform.parent = curObj.transform;

        //set text
        Transform[] nums = mess.GetComponentsInChildren<Transform>();
        // lessvalue is stored negated, so a price of 300 is staged as -300 and C_But_Buy adds it
        // to the balance.
        foreach (Transform trans in nums)
        {
            if (trans.name.Equals("Add_Text"))
            {
                TextMesh addText = (TextMesh)trans.GetComponent(typeof(TextMesh));
                addText.text = "35000";
                (curObj.GetComponent<B_Coin_Control>()).addvalue = 35000;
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
