/*
 * Moves a marker along the preview bar by scaling a world x with PreviewBar's coefficient, and
 * updates it only when the mapped point falls inside the bar range, shifted by a quarter page.
 */
using UnityEngine;

public class PreviewPoint : MonoBehaviour {
	void Start () {
	}

	public void setPointX(float x){
		PreviewBar bar = PreviewBar.instance;
		float pointX = bar.tIcon_we.position.x + bar.coefficient * x;
		float mapWitdh = bar.bgDis * bar.coefficient;
		if (pointX >= (bar.tIcon_we.transform.position.x + mapWitdh/4) && pointX <= bar.tIcon_en.transform.position.x + mapWitdh/4) {
			transform.position = new Vector3 (bar.tIcon_we.position.x + bar.coefficient * (x - bar.bgDis/4), transform.position.y, transform.position.z);
		} 
	}



}
