/*
 * Keeps the stage-map camera's x between left + w and right − w, where w = orthographicSize /
 * Screen.height × Screen.width is half the visible width in world units. Start centres the camera
 * on the stage object for the saved progress, capped at StageScript.maxStage. Update pans by how
 * far one finger, or the midpoint of two fingers, moved in world space, and does nothing while an
 * object named c_shop exists. ori and center hold the previous anchors, with the zero vector
 * meaning that no gesture is under way.
 */
using UnityEngine;



public class CameraMoveX : MonoBehaviour {

	private Camera mainCamera;
	private Vector3 center = new Vector3(0, 0, 0);
	private Vector3 ori;
	private Vector3 now;
	private Vector3 zero = new Vector3(0, 0, 0);
	private Vector3 velocity;
	public float left;
	public float top;
	public float right;
	public float bottom;

	void Awake(){
		// Time.timeScale is global and outlasts scene loads, so it is set back to normal speed
		// when this camera wakes.
		Time.timeScale = 1;
	}

	// Use this for initialization
	void Start () {
		mainCamera = Camera.main;
		Application.targetFrameRate = 120;
		int progress = GameLoader.instance.saveData.StageProgress;
		print ("Max Stage:" + StageScript.maxStage);
		//限制值判斷
		if (progress > StageScript.maxStage) {
			progress = StageScript.maxStage;
		}
		float positionX = 0;
		// Progress is padded to three digits, so progress 7 looks for "stage007"; that object must
		// exist in the scene.
		Vector3 stage_Position = GameObject.Find ("stage" + progress.ToString ("000")).transform.position;
		positionX = stage_Position.x;
		// With orthographicSize 5 on a 1920×1080 screen, w = 5 / 1080 × 1920 ≈ 8.89, so with left
		// 0 and right 40 the camera's x is held within [8.89, 31.11].
		if (positionX < left + GetComponent<Camera>().orthographicSize/UnityEngine.Screen.height * UnityEngine.Screen.width) {
			positionX = left + GetComponent<Camera>().orthographicSize/UnityEngine.Screen.height * UnityEngine.Screen.width;

		} else if (positionX > right - GetComponent<Camera>().orthographicSize/UnityEngine.Screen.height * UnityEngine.Screen.width) {
			positionX = right - GetComponent<Camera>().orthographicSize/UnityEngine.Screen.height * UnityEngine.Screen.width;
		}
		gameObject.transform.position = new Vector3(positionX, gameObject.transform.position.y, gameObject.transform.position.z);

	}
	
	// Update is called once per frame
	void Update () {

		if(Input.touches.Length == 1 && GameObject.Find("c_shop") == null) //單指移動鏡頭
		{
			center = zero;
			Touch t1 = Input.GetTouch(0); //取得觸碰
			// On the first frame of a one-finger drag the anchor is the touch itself, so that
			// frame's movement is zero.
			if(ori == new Vector3(0, 0, 0)) ori = new Vector3(t1.position.x, t1.position.y, 0);
			now = new Vector3(t1.position.x, t1.position.y, 0);
			// Previous minus current world point makes the map follow the finger: moving the
			// finger right gives a negative x, and the camera moves left.
			Vector3 move = GetComponent<Camera>().ScreenToWorldPoint(ori) - GetComponent<Camera>().ScreenToWorldPoint(now);
			
			//X
			Vector3 v = GetComponent<Camera>().transform.position;
			// A step that would pass an edge snaps the camera onto that edge rather than stopping
			// short of it.
			if(v.x+move.x < left+GetComponent<Camera>().orthographicSize/UnityEngine.Screen.height*UnityEngine.Screen.width){
				v.x = left+GetComponent<Camera>().orthographicSize/UnityEngine.Screen.height*UnityEngine.Screen.width;
			}
			else if(v.x+move.x > right-GetComponent<Camera>().orthographicSize/UnityEngine.Screen.height*UnityEngine.Screen.width){
				v.x = right-GetComponent<Camera>().orthographicSize/UnityEngine.Screen.height*UnityEngine.Screen.width;
			}
			else{

				v.x = v.x + move.x;
			}
			
			GetComponent<Camera>().transform.position = v;
			// The anchor advances every frame, so each frame adds only that frame's movement.
			ori = now;
		}
		else if(Input.touches.Length == 2 && GameObject.Find("c_shop") == null) //雙指拉扯
		{
			// Clearing ori makes a return to one finger start from a fresh anchor instead of
			// jumping.
			ori = zero;
			Touch t1 = Input.GetTouch(0);
			Touch t2 = Input.GetTouch(1);
			// center is the world point under the first midpoint and is kept for the whole
			// gesture. newcenter is recomputed after the camera moves, so each frame's step brings
			// that same world point back under the fingers.
			if(center == zero)
			{
				Vector2 p = (t1.position + t2.position) / 2;
				center = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(p.x, p.y, 0));
			}
			Vector2 po = (t1.position + t2.position) / 2;
			Vector3 newcenter = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(po.x, po.y, 0));
			Vector3 move = center - newcenter;
			
			Vector3 v = GetComponent<Camera>().transform.position;
			if(v.x+move.x < left+GetComponent<Camera>().orthographicSize/UnityEngine.Screen.height*UnityEngine.Screen.width){
				v.x = left+GetComponent<Camera>().orthographicSize/UnityEngine.Screen.height*UnityEngine.Screen.width;
			}
			else if(v.x+move.x > right-GetComponent<Camera>().orthographicSize/UnityEngine.Screen.height*UnityEngine.Screen.width){
				v.x = right-GetComponent<Camera>().orthographicSize/UnityEngine.Screen.height*UnityEngine.Screen.width;
			}
			else{
				v.x = v.x + move.x;
			}

			GetComponent<Camera>().transform.position = v;
			
		}
		else if(ori != zero || center != zero)
		{
			// With no touches, or with three or more, both anchors are cleared so that the next
			// gesture starts fresh.
			ori = zero;
			center = zero;
		}
		Vector3 v_X = transform.position;
		if (v_X.x < left + GetComponent<Camera>().orthographicSize / UnityEngine.Screen.height * UnityEngine.Screen.width) {
			v_X.x = left + GetComponent<Camera>().orthographicSize / UnityEngine.Screen.height * UnityEngine.Screen.width;
		}
		else if(v_X.x > right - GetComponent<Camera>().orthographicSize / UnityEngine.Screen.height * UnityEngine.Screen.width){
			v_X.x = right - GetComponent<Camera>().orthographicSize / UnityEngine.Screen.height * UnityEngine.Screen.width;
		}
	}
}
