/*
 * Fills one reward row with an icon chosen by award type, the amount, and a received mark when
 * already claimed.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewsBonusButton : MonoBehaviour {

	public GameObject received;
	public CreateUINumberScript number;
	public Image awardType;
	
	private bool finished;
	
	public void Setup(int type,int num,bool finish)
	{
		switch(type)
		{
			case 1:
				awardType.sprite = NewsDetail.instance.tCoin;
			break;
			// Type 2 and any unknown type show bCoin.
			case 2:
			default:
				awardType.sprite = NewsDetail.instance.bCoin;
			break;

            case 3:
		        awardType.sprite = NewsDetail.instance.onigiri;
		    break;
		}
		number.number = num;
		received.SetActive(finish);
		finished = finish;
	}
}
