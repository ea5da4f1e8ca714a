/*
 * On Start, reads the saved openId into valueA (empty if there is none), gets the current Unity
 * activity and builds the Java plugin object from it, SENDER_ID, url, appId and valueA to valueE,
 * so those fields must be set beforehand.
 */
using UnityEngine;
public class CallPNS : MonoBehaviour {

	AndroidJavaClass player;
	AndroidJavaObject javaClass;
	public string url ;
	public string appId;
	public string SENDER_ID ; 
	public string valueA;
	public string valueB;
	public string valueC;
	public string valueD;
	public string valueE;
	void Start () {
		valueA = PlayerPrefs.GetString("openId", "");
		player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
		javaClass = new AndroidJavaObject("com.fenbelio.androidplugin.AndroidPns", activity, SENDER_ID,url,appId,valueA,valueB,valueC,valueD,valueE);
	}
}
