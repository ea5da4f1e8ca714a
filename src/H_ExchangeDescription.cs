/*
 * Button that opens a fixed web page in the system browser on touch release.
 */
using UnityEngine;
using LitJson;
using System.Security.Cryptography;

public class H_ExchangeDescription : RSButton2D {

	public override void touchUpButton() {
		Application.OpenURL("http://game.example/frontsite/news/contentAction.do?method=doCms&menuid=91401");
	}

}
