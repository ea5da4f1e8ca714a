/*
 * Sets this object's sprite once in Start from the current treasure's newsUrlAwardType: 2 picks
 * coin, 1 picks t_coin and 3 picks onigiri. Any other value leaves the sprite as it was.
 */
using UnityEngine;

public class F_Froword_Type : MonoBehaviour {

	public Sprite coin;
	public Sprite t_coin;
	public Sprite onigiri;

	// Use this for initialization
	void Start () {

		NewsForm news = GameLoader.instance.GetNewsInfo(F_Data.treasure.id);
		if(news.newsUrlAwardType == 2){
			gameObject.GetComponent<SpriteRenderer>().sprite = coin;
		}else if(news.newsUrlAwardType == 1){
			gameObject.GetComponent<SpriteRenderer>().sprite = t_coin;
		}else if(news.newsUrlAwardType == 3){
			gameObject.GetComponent<SpriteRenderer>().sprite = onigiri;
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
