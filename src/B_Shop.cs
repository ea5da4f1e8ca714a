/*
 * Shop button: on release it spawns the shop prefab at (0, 0, 20) under the Currency(Clone)
 * object, calls SwitchItem on its C_Select, and switches from background music to the store's own
 * track.
 */
using UnityEngine;

public class B_Shop : RSButton2D {

    public GameObject shop;

    public override void touchUpButton()
    {
        GameObject shopObj = (GameObject)Instantiate(shop, new Vector3(0f , 0f , 20f), Quaternion.identity);
        
        // GameObject.Find returns null when Currency(Clone) is absent, so the parenting below
        // needs that object in the scene.
        GameObject currency = GameObject.Find("Currency(Clone)");
        shopObj.transform.parent = currency.transform;
        shopObj.GetComponent<C_Select>().SwitchItem(25,25,20,25);

        Transform[] transforms = shopObj.GetComponentsInChildren<Transform>();
        foreach (Transform t in transforms)
        {
            if (t.name.Equals("bgm_store"))
            {
                t.GetComponent<AudioSource>().Play();
                // The store track has already started; any exception from stopping the background
                // music is caught and ignored.
                try
                {
                    Background_Sound_Control.instance.Sound_Stop();
                }
                catch (System.Exception){}
            }
        }

    }
}
