/*
 * Runs a click-triggered cooldown on a sprite. A mouse release while clickable starts a repeating
 * CDTimer tick that raises timer by one and feeds timer/cd to the material's Shadow float. Update
 * cancels the tick and resets once timer reaches cd. Every release also posts a fixed form and
 * prints whether the request failed.
 */
using UnityEngine;
using System.Collections;

public class CDTimeTest : MonoBehaviour 
{
	public SpriteRenderer sr;
	public float timer = 0;
	public float cd = 5.0f;
	public bool clickable = true;

	void Awake() 
	{
	}

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( timer >= cd )
		{
			CancelInvoke("CDTimer");
			timer = 0;
			clickable = true;
		}
	}

	void OnMouseUp()
	{
		if( clickable )
		{
			clickable = false;
			// The first tick comes one second after the click and then one per second, so with cd
			// 5 the reset comes about five seconds after the click.
			InvokeRepeating("CDTimer", 1.0f, 1.0f);
		}
		StartCoroutine(GetTMBG01());
	}

	IEnumerator GetTMBG01(){
		string url = "http://203.0.113.10:8080/app/member_login.do?method=doLoginMobile";
		WWWForm _wwwform = new WWWForm();
		_wwwform.AddField("fbOpenId", "aaaaa");
		_wwwform.AddField("fbMail", "bbbbb");
		_wwwform.AddField("nickname", "ccccc");
		_wwwform.AddField("fbPhotoUrl", "ddddd");
		_wwwform.AddField("platform", "eeeee");
		_wwwform.AddField("language", "fffff");
		_wwwform.AddField("ffbId", "ggggg");
		WWW www = new WWW (url, _wwwform);
		yield return www;
		if (www.error != null)
		{
			print ("Error");
		}
		else
		{
			print ("Success");
			print (string.Empty);
		}
	}

	void CDTimer()
	{
		timer ++;
		sr.material.SetFloat("Shadow", timer / cd);
	}
}
