using UnityEngine;

public class GenerateBar : MonoBehaviour {
	public GameObject Currency;

	void Awake() {
		GameObject currencyBar = (GameObject)Instantiate(Currency, new Vector3(0, 0, 30), transform.rotation);
		// Parented to the main camera so the bar moves with the view.
		currencyBar.transform.parent = Camera.main.transform;
		// Resets time scale so this scene runs normally even if it was paused before loading.
		Time.timeScale = 1;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
