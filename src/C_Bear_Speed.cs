/*
 * Drives the energy-generation-speed upgrade button. It reads EnergyGenSpeedLevel, and below 10 it
 * shows the next cost and a coin or t_coin button sprite. At 10 it hides the cost digits, disables
 * the collider and shows the max sprite. A tap opens a confirmation message under the Currency
 * object and stages the negative cost, currency type and upgrade kind 1 on B_Coin_Control.
 * C_Buy_Bear later uses those values to charge the player and raise EnergyGenSpeedLevel, then
 * calls Setup to refresh this button.
 */
using UnityEngine;

public class C_Bear_Speed : RSButton2D
{
    public GameObject text;
    public GameObject message;
    public Sprite coin_but;
    public Sprite t_coin_but;
    public Sprite coin;
    public Sprite t_coin;
    public Sprite max;

    int costValue;
    int type;
    int lv;

    SpriteRenderer renderer;
    BoxCollider2D boxCollider;

    /// <summary>
    /// The renderer and collider must be fetched before Setup, which assigns a sprite or disables
    /// the collider.
    /// </summary>
    public override void Start()
    {
        renderer = gameObject.GetComponent<SpriteRenderer>();
        boxCollider = gameObject.GetComponent<BoxCollider2D>();

        lv = GameLoader.instance.saveData.EnergyGenSpeedLevel;
        Debug.Log("lv = " +GameLoader.instance.saveData.EnergyGenSpeedLevel);
        Setup();
    }

    public override void touchUpButton()
    {
        if (GameLoader.instance.saveData.EnergyGenSpeedLevel < 10)
        {
            GameObject mess = (GameObject)Instantiate(message, new Vector3(0, 0, 15), Quaternion.identity);
            GameObject curObj = GameObject.Find("Currency(Clone)");
            mess.transform.parent = curObj.transform;

            //set text
            Transform[] nums = curObj.GetComponentsInChildren<Transform>();
            // The message was just parented under the Currency object, so this search over its
            // hierarchy reaches the message's Less_Text and image children.
            foreach (Transform trans in nums)
            {
                if (trans.name.Equals("Less_Text"))
                {
                    TextMesh searchText = (TextMesh)trans.GetComponent(typeof(TextMesh));
                    searchText.text = "" + Generator.GenerateEnvirUpgradeCost(GameLoader.instance.saveData.EnergyGenSpeedLevel).CostValue;
                }
                if (trans.name.Equals("image"))
                {
                    // Uses the currency type cached by Setup: 0 shows the coin icon, 1 the t_coin
                    // icon, anything else changes nothing.
                    if (type == 0)
                    {
                        trans.GetComponent<SpriteRenderer>().sprite = coin;
                    }
                    else if (type == 1)
                    {
                        trans.GetComponent<SpriteRenderer>().sprite = t_coin;
                    }
                }
            }

            (B_Coin_Control.instance).lessvalue = 0 - costValue;
            (B_Coin_Control.instance).typevalue = type;
            (B_Coin_Control.instance).bearvalue = 1;

        }
    }

    /// <summary>
    /// Also called by C_Buy_Bear after a purchase, so it rebuilds the button state from the current
    /// saved level each time.
    /// </summary>
    public void Setup()
    {
        if (GameLoader.instance.saveData.EnergyGenSpeedLevel < 10)
        {
            UpgradeCost cost = Generator.GenerateEnvirUpgradeCost(GameLoader.instance.saveData.EnergyGenSpeedLevel);
            (text.GetComponent<IntForImage>()).value = cost.CostValue;
            // Cached so touchUpButton can stage this cost and currency type without recomputing
            // them.
            costValue = cost.CostValue;
            type = cost.CostType;

            if (type == 0)
            {
                renderer.sprite = coin_but;
            }
            else if (type == 1)
            {
                renderer.sprite = t_coin_but;
            }
        }
        else
        {
            IntForImage intImage = GetComponentInChildren<IntForImage>();
            if (intImage != null)
                intImage.gameObject.SetActive(false);

            // At the cap, disabling the collider stops further taps on this button.
            boxCollider.enabled = false;
            renderer.sprite = max;
        }
    }
}
