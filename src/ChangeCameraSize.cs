using UnityEngine;

public class ChangeCameraSize : MonoBehaviour {
	float width = 1280f;

	void  Awake(){
	float realscreenSizeW = Screen.width;
	float realscreenSizeH = Screen.height;
	float realcamSizeW =  width / 100 / 2;
	float realcamSizeH = realcamSizeW * realscreenSizeH / realscreenSizeW;
	GetComponent<Camera>().orthographicSize = realcamSizeH; 
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
