/*
 * One grid cell shows a closed box, unread news or read news, and handles taps. An open treasure
 * opens a newsDetail panel under the cell's canvas. A closed stone shows a message, and a closed
 * news treasure is opened, saved and the list rebuilt.
 */
using UnityEngine;
using UnityEngine.UI;

public class TreasureBoxCell : MonoBehaviour {
	public Treasure treasure;
	
	private Image boxImage;
	
	void Awake () {
		boxImage = gameObject.GetComponent<Image>();
	}
	
	void Start () {
		if(treasure.isOpen)
		{
			if(treasure.isRead)
			{
				boxImage.sprite = TreasureList.instance.rdNews; 
			}
			else
			{
				boxImage.sprite = TreasureList.instance.news;
			}
		}
		else
		{
			boxImage.sprite = TreasureList.instance.box; 
		}
	}

	public void OpenTreasureBox()
	{
		if(treasure.isOpen)
		{
			// The mask stays off while the detail is shown, and TreasureBox.Close turns it back
			// on.
			TreasureList.instance.maskImage.enabled = false;
			GameObject treasureDetail = (GameObject)GameObject.Instantiate(Resources.Load("newsDetail"));
			treasureDetail.transform.SetParent(GetComponentInParent<Canvas>().transform);
			treasureDetail.transform.localScale = new Vector3(1,1,1);
			treasureDetail.transform.localPosition = Vector3.zero;
			treasureDetail.GetComponent<NewsDetail>().treasure = treasure;
		}
		else
		{
			switch(treasure.type)
			{
			case 1:
				TreasureList.instance.ClickMask(true);
				GameObject stoneMessage = (GameObject)GameObject.Instantiate(Resources.Load("f_message"));
				stoneMessage.GetComponentInChildren<F_Message>().SetStone(treasure);
				boxImage.sprite = TreasureList.instance.boxOpen; 
				break;
			case 2:
				treasure.isOpen = true;
				GameLoader.instance.saveData.UpdateTreasureState(treasure);
				// The reload destroys and recreates every cell, this one included, so the new cell
				// shows the news sprite.
				TreasureList.instance.ReloadTreasuresWithAnimation(false);
				
				GameLoader.instance.SaveData();
				break;
				
			}	
		}

	}
}
