/*
 * On touch-up, passes 5 to setT_Coin, stores Rated as 1 in PlayerPrefs, saves game data, opens an
 * external page and destroys its parent.
 */
using UnityEngine;

public class RateYesButton : RSButton2D
{
	public override void touchUpButton()
	{
		base.touchUpButton();
        B_Coin_Control.instance.setT_Coin(5);
        PlayerPrefs.SetInt("Rated", 1);
        GameLoader.instance.SaveData();
		Application.OpenURL("http://game.example/app/app_refer.do?method=doReferMobile");
        Destroy(gameObject.transform.parent.gameObject);
	}

}
