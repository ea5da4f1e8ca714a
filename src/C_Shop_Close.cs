/*
 * Close button for the shop: it stops the bgm_store audio found among the shop's children,
 * restarts the background sound, and then destroys the shop.
 */
using UnityEngine;

public class C_Shop_Close : RSButton2D {

    public GameObject shop;

	public override void Start(){
		soundName = "sound_but_no";
	}
    public override void touchUpButton( )
    {

        Transform[] all = shop.GetComponentsInChildren<Transform>();
        foreach (Transform t in all)
        {
            if (t.name.Equals("bgm_store"))
            {
                t.GetComponent<AudioSource>().Stop();
				// Any exception from the background sound is swallowed, so the shop still closes.
				try{
        			Background_Sound_Control.instance.Sound_Play();
				}catch(System.Exception){
				}
            }
        }
        Destroy(shop);
    }
}
