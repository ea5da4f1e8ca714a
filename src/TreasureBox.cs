/*
 * Closes the open news detail and restores the list mask, or else destroys itself.
 */
using UnityEngine;

public class TreasureBox : MonoBehaviour {

	public void Close()
	{
		if(NewsDetail.instance != null)
		{
			NewsDetail.instance.DestroySelf();
			TreasureList.instance.maskImage.enabled = true;
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
