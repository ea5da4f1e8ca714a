/*
 * Fills one achievement row with a coin icon chosen from the status string, the message text and a
 * number shown through IntForImage.
 */
using UnityEngine;

public class H_Achievement_Data : MonoBehaviour {

	public Sprite[] coinIcons;
	public GameObject icon;
	public GameObject text;
	public GameObject number;

	void Start () {
	}

	void Update () {
	}

	public void setData(string status, string textMessage, int num) {
		// Only "1" counts as achieved. coinIcons needs at least two entries, and any other status
		// also tints this row's own sprite half grey.
		if(status.Equals("1")) {
			icon.GetComponent<SpriteRenderer>().sprite = coinIcons[0];
		} else {
			icon.GetComponent<SpriteRenderer>().sprite = coinIcons[1];
			gameObject.GetComponent<SpriteRenderer>().color = new Color(0.5f,0.5f,0.5f);
		}
		Debug.Log("textMessage = " + textMessage);
		TextMesh mesh = (TextMesh) text.transform.GetComponent( typeof(TextMesh) );
		mesh.text = textMessage;

		number.GetComponent<IntForImage>().value = num;
	}
}
