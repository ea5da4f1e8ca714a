/*
 * Runs the same click cooldown, but it ticks every 0.01 seconds by 0.01, so timer tracks elapsed
 * seconds and the Shadow value rises in small steps from 0 toward 1.
 */
using UnityEngine;

public class CDTimeTest2 : MonoBehaviour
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
			InvokeRepeating("CDTimer", 0.001f, 0.01f);
		}
	}

	void CDTimer()
	{
		timer += 0.01f;
		sr.material.SetFloat("Shadow", timer / cd);
	}
}
