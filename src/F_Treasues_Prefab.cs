/*
 * Acts as one treasure button in the sliding strip. Start gives an already open type 2 treasure
 * its background: bgSprites[1] when read and bgSprites[0] when not. On touch-up it records the
 * treasure in F_Data, then acts only if the strip's flag says the press was not a swipe. A type 2
 * treasure is marked open and saved; if it was already open, the f_second panel also spawns,
 * playing f_second_open. Any other type spawns the message prefab showing this treasure's sprite.
 */
using UnityEngine;

public class F_Treasues_Prefab : RSButton2D {
	public GameObject f_second;
	public GameObject f_time;
	public GameObject message;
	public Treasure treasure;
	
	private int type;
	private bool isOpen;
	private bool isRead;

	public Sprite[] sprites;
	public Sprite[] bgSprites;
	public Sprite beel_Read;
	public Sprite beel_NotRead;
	public Sprite treasues_Open;
	
	public override void Start () {
		type = treasure.type;
        Debug.Log("type = " + type);
		if(type == 2)
		{
			isOpen = treasure.isOpen;
			isRead = treasure.isRead;
			if(isOpen)
			{
				if(isRead)
				{
					gameObject.GetComponent<SpriteRenderer>().sprite = bgSprites[1];
				}
				else
				{
					gameObject.GetComponent<SpriteRenderer>().sprite = bgSprites[0];
				}
			}
		}
	}

    public override void touchUpButton()
    {
		F_Data.treasure = treasure;
		F_Data.treasure_Obj = gameObject;
		// The strip is found by the object name f_treasues_list. A drag clears its flag, so only a
		// tap goes on.
		bool isClick = GameObject.Find("f_treasues_list").GetComponent<F_Treasues_List>().isCanTiuch;
		if(isClick)
		{
			if (type == 2) {
				if (treasure.isOpen) {
					//开启的
					F_Data.treasure = treasure;
					GameObject game_copy = (GameObject)Instantiate (f_second, new Vector3(0,0,20), transform.rotation);
					Animator[] animator = game_copy.transform.GetComponents<Animator>();
					animator[0].Play("f_second_open");
					GameLoader.instance.saveData.UpdateTreasureState(treasure);
					if(isRead)
					{
						gameObject.GetComponent<SpriteRenderer>().sprite = bgSprites[1];
					}
					else
					{
						gameObject.GetComponent<SpriteRenderer>().sprite = bgSprites[0];
					}

				} else {
					treasure.isOpen = true;
					gameObject.GetComponent<SpriteRenderer>().sprite = beel_NotRead;
					GameLoader.instance.saveData.UpdateTreasureState(treasure);
					if(isRead)
					{
						gameObject.GetComponent<SpriteRenderer>().sprite = bgSprites[1];
					}
					else
					{
						gameObject.GetComponent<SpriteRenderer>().sprite = bgSprites[0];
					}
				}
			} else {

				GameObject stoneMessage = (GameObject)Instantiate (message, new Vector3(0,0,10), transform.rotation);
				Transform[] parts = stoneMessage.GetComponentsInChildren<Transform>();
				for(int i=0;i<parts.Length;i++)
				{
					if(parts[i].name.Equals("e_stone"))
					{
						// sprites is indexed by treasure.id, so it needs an entry for every stone
						// id shown.
						parts[i].GetComponent<SpriteRenderer>().sprite = sprites[treasure.id];
					}
				}
				gameObject.GetComponent<SpriteRenderer>().sprite = treasues_Open;
			}
		}
    }
}
