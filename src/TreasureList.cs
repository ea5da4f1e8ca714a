/*
 * Builds the grid of treasure cells from saved data and exposes their sprites and mask through a
 * static instance. ReloadTreasuresWithAnimation saves, destroys the current cells, then creates
 * one boxCell per saved treasure. It enables each cell's Animator only when asked, so Start
 * animates and later reloads do not.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TreasureList : MonoBehaviour {
	
	public static TreasureList instance{get;private set;}
	
	public List<GameObject> cells;
	public Sprite box;
	public Sprite news;
	public Sprite rdNews;
	public Sprite boxOpen;
	public GameObject clickMask;
	public Image maskImage;
	
	void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		cells = new List<GameObject>();
		ReloadTreasuresWithAnimation(true);
	}
	
	public void ReloadTreasuresWithAnimation(bool play)
	{
		GameLoader.instance.SaveData();
		int i;
		for(i = 0; i < cells.Count; i ++)
		{
			Destroy(cells[i]);
		}
		cells.Clear();
		List<Treasure> treasures = GameLoader.instance.saveData.GetTreasureList();
		GameObject prefab = (GameObject)Resources.Load("boxCell");
		for(i = 0 ; i < treasures.Count ; i++)
		{
			GameObject obj = GameObject.Instantiate(prefab) as GameObject;
			TreasureBoxCell tbc = obj.GetComponent<TreasureBoxCell>();
			tbc.treasure = treasures[i];
			if(play)
			{
				obj.GetComponent<Animator>().enabled = true;
			}
			obj.transform.SetParent(transform);
			obj.transform.localScale = new Vector3(1,1,1);
			obj.transform.localPosition = Vector3.zero;
			cells.Add(obj);
		}
		// Dropping the prefab reference lets UnloadUnusedAssets free assets that nothing
		// references any more.
		prefab = null;
		Resources.UnloadUnusedAssets();
	}
	
	public void ClickMask(bool open)
	{
		clickMask.SetActive(open);
	}

	void OnDestroy()
	{
		// Data is saved again when the list is torn down.
		GameLoader.instance.SaveData ();
	}
}
