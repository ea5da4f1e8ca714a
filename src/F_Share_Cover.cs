/*
 * Lowers this cover's z by 5 when the current treasure's news has newsFbFinish set. This runs once
 * in Start and again each time F_Time calls setShare_Cover through the static instance set in
 * Awake.
 */
using UnityEngine;

public class F_Share_Cover : MonoBehaviour {
	public static F_Share_Cover instance;
	
	void Awake () {
		instance = this;
	}
	// Use this for initialization
	void Start () {
		setShare_Cover();
	}
	
	public void setShare_Cover(){
		
		NewsForm news = GameLoader.instance.GetNewsInfo(F_Data.treasure.id);
		if(news.newsFbFinish){
			this.gameObject.transform.position = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,
			                                                 gameObject.transform.position.z - 5f);
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
