using UnityEngine;
using UnityEngine.UI;


public class CameraFollow : MonoBehaviour {
	//边界设置
	public Vector2 maxXAndY;
	public Vector2 minXAndY;

	public float xMargin = 1.0f;	
	public float yMargin = 1.0f;
	public float xSmooth = 8.0f;
	public float ySmooth = 8.0f;

	/// <summary>
	/// At the start the camera pans right to the enemy end at 10 units per second, waits one
	/// second, then switches to following the hero.
	/// </summary>
	private bool isStartMove = true;
	private RectTransform msgPanel;

	private HeroMove heroMove;

	void Awake(){

	}

	// Use this for initialization
	void Start () {
		//初始化heroMove
		heroMove = GameObject.Find ("HearMoveCon").GetComponent<HeroMove>();
		
		//关闭设置页面
		msgPanel = GameObject.Find ("MsgPanel").GetComponent<RectTransform> ();
		msgPanel.transform.localScale = new Vector3 (1,1,1);
		msgPanel.GetComponent<Image> ().color = new Color(0,0,0,0);
	}

	bool CheckXMargin ()
	{
		// Returns true if the distance between the camera and the player in the x axis is greater than the x margin.
		return Mathf.Abs(transform.position.x - heroMove.player.transform.position.x) > xMargin;
	}    
	
	bool CheckYMargin ()
	{
		// The Y margin is measured against the player's X position as written.
		return Mathf.Abs(transform.position.y - heroMove.player.transform.position.x) > yMargin;
	}

	void FixedUpdate () {
		if (isStartMove) {
			if (transform.position.x < maxXAndY.x) {
				// Uses deltaTime inside FixedUpdate, which Unity reports as the fixed step there.
				transform.Translate (10 * Time.deltaTime, 0, 0);
			} else if(!IsInvoking("cameraBack")){
				// The IsInvoking check stops the one-second delay from restarting on every frame
				// once the pan ends.
				Invoke ("cameraBack", 1);
			}
		} else if (heroMove.player != null) {
			//开始跟随英雄
			TrackPlayer ();
		}

	}

	private void cameraBack(){
		isStartMove = false;
		// The message panel is collapsed and its dim overlay set for later dialogs, and the game
		// is unpaused only after the intro pan.
		msgPanel.transform.localScale = new Vector3 (0,0,0);
		msgPanel.GetComponent<Image> ().color = new Color(0,0,0,0.5f);
		Goal_A_Battlefield.instance.isGameStop = false;
	}

	private void TrackPlayer() {
		float targetX = transform.position.x;
		float targetY = transform.position.y;

	
		// If the player has moved beyond the x margin...
		if (CheckXMargin ())
			// ... the target x coordinate should be a Lerp between the camera's current x position and the player's current x position.
			targetX = Mathf.Lerp (transform.position.x, heroMove.player.transform.position.x, xSmooth * Time.deltaTime);

		
		if (CheckYMargin ())
			targetY = Mathf.Lerp (transform.position.y, heroMove.player.transform.position.x, ySmooth * Time.deltaTime);


		
		// The target x and y coordinates should not be larger than the maximum or smaller than the minimum.
		targetX = Mathf.Clamp (targetX, minXAndY.x, maxXAndY.x);
		targetY = Mathf.Clamp (targetY, minXAndY.y, maxXAndY.y);


		

		transform.position = new Vector3(targetX, targetY, transform.position.z) ;
	}
}
