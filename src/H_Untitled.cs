/*
 * Opens the gift page in the browser, passing the player's id and email as encrypted query
 * parameters.
 */
using UnityEngine;
using System.Security.Cryptography;
using System;

public class H_Untitled : RSButton2D {

	public override void touchUpButton() {
		string fbId = GameLoader.instance.fbForm.id;
		string fbMail = GameLoader.instance.fbForm.email;

		Debug.Log("fbId = "+fbId+",fbMail = "+fbMail);

		fbId = EncrypTime(fbId);
		// '+' and '/' are replaced so the encrypted text survives in a query string, where '+'
		// would otherwise be read as a space.
		fbId = fbId.Replace('+', '-');
		fbId = fbId.Replace('/', '_');

		fbMail = EncrypTime(fbMail);
		fbMail = fbMail.Replace('+', '-');
		fbMail = fbMail.Replace('/', '_');

		Debug.Log("fbId = "+fbId+",fbMail = "+fbMail);

		string url = "http://game.example/frontsite/gift/BonusGiftAction.do?method=doQueryAll&fbOpenId="+fbId+"&fbMail="+fbMail;
		
		Debug.Log("url = "+url);
		
		Application.OpenURL(url);
	}

	private string EncrypTime(string text) {
		return AES256Coder.AES256Encrypt("YOUR_GIFT_KEY", text);
	}



}
