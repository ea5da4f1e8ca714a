/*
 * Lowers this cover's z by 5 when the current treasure's news has newsRdFinish set. This runs once
 * in Start and again each time F_Time calls setRead_Cover through the static instance set in
 * Awake.
 */
using UnityEngine;

public class F_Read_Cover : MonoBehaviour {
	public static F_Read_Cover instance;
	
	void Awake () {
		instance = this;
	}
	// Use this for initialization
	void Start () {
		setRead_Cover();
	}
	
	public void setRead_Cover(){
		
		NewsForm news = GameLoader.instance.GetNewsInfo(F_Data.treasure.id);
		if(news.newsRdFinish){
			this.gameObject.transform.position = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,
			                                                 gameObject.transform.position.z - 5f);
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
