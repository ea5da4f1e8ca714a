using UnityEngine;
using System.Collections;

public class I_Get_Data : MonoBehaviour {

	public GameObject text;
	public GameObject icon;
	public int FormNum;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setData(int Num,string imageUrl,string texts){
		FormNum = Num;
		StartCoroutine(getheadShotImageFromUrl(imageUrl));
		TextMesh TM = (TextMesh) text.GetComponent(typeof(TextMesh));
		TM.text = texts;
	}
	
	IEnumerator getheadShotImageFromUrl(string url){
		Debug.Log("url = " + url);

		WWW www = new WWW(url);

		float duration = 0.0f;
		float timeout = 10.0f;
		while (!www.isDone && duration < timeout && www.error == null)
		{
			duration += Time.deltaTime;
			print("duration = " + duration);
			yield return 0; // continue on next frame
		}
		
		if (www.error != null || duration >= timeout)
		{
			print("FriendsList 連線失敗:" + www.error);
		}
		else
		{
			print(www.text);
			icon.GetComponent<Renderer>().material.mainTexture = www.texture;
		}
		// Releases the download, and stops one that timed out.
		www.Dispose();
	}

}
