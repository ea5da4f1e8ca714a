/*
 * At start, scales its object to the main camera's view: x by the view's half-width and z by its
 * half-height, each times 0.2.
 */
using UnityEngine;

public class TestView : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        float oSize = Camera.main.orthographicSize;
        float scaleX = oSize * Screen.width / Screen.height;
        this.transform.localScale = new Vector3(scaleX * 0.2f, 1f, oSize * 0.2f);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
