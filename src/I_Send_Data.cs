/*
 * Fills one friend row. It sets the name on a TextMesh right away, starts a coroutine that
 * downloads the photo onto the icon's material, and removes the send button when the last argument
 * is true.
 */
using UnityEngine;
using System.Collections;

using LitJson; // JsonData

public class I_Send_Data : MonoBehaviour {

	public GameObject text;
	public GameObject icon;

	public GameObject send_But;
	public int FormNum;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setData(int Num, string imageUrl, string texts, bool isSend){

		FormNum = Num;

		// The download runs over later frames, so the name usually shows before the photo.
		StartCoroutine(getheadShotImageFromUrl(imageUrl));

		TextMesh theTextMesh = (TextMesh)text.GetComponent(typeof(TextMesh));
		theTextMesh.text = texts;

		if (isSend) {
			// The button is destroyed rather than hidden, so this row can't show it again.
			Destroy(send_But);
		}
	}

	IEnumerator getheadShotImageFromUrl( string url ) {

		WWW www = new WWW(url);
		float duration = 0.0f;
		int timeout = 10;
		// Polls once per frame and stops when the download finishes, reports an error, or about 10
		// seconds of summed frame time pass; at 60 fps that is roughly 600 frames.
		while ((!www.isDone) && (duration < timeout) && (www.error == null)) { 
			duration += Time.deltaTime;
			print ("duration = " + duration);  
			yield return 0; 
		}
		
		// A timeout counts as failure even when no error was reported, so the logged error may be
		// null.
		if ((www.error != null) || (duration >= timeout)) {
			print( "FriendsList 連線失敗:" +www.error );	
		}
		else {
			print (www.text);
			
			icon.GetComponent<Renderer>().material.mainTexture = www.texture;
		}
		// Releases the download, and stops one that timed out.
		www.Dispose();
	}
}
