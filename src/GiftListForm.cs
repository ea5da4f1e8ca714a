/*
 * Serializable record for one received gift: id, sender name, photo URL and sent time.
 */
using System;

[Serializable]
public class GiftListForm {
	public int giftId;
	public string fri_name;
	public string from_photo_url;
	public string sentTime;
}
