/*
 * Drags its object horizontally and, after release, eases it onto the nearest of pages evenly
 * spaced stops. The stops run leftwards from the starting x (maxX) in steps of intervalX. A press
 * on this object, or on any object tagged touchObjectTag, starts a drag. isCanTiuch turns false
 * once a drag moves noticeably, so other code can tell a tap from a swipe.
 */
using UnityEngine;

public class RSScrollX2D_Snap : MonoBehaviour
{

	public string touchObjectTag;

	public int pages;
	public float intervalX;

	public float movingVariable;
	float landingx;
	float maxX;
	float minX;
	GameObject[] allObject;
	Vector2 _mouseDelta;
	bool isTouch;
	bool isMouseUp;
	Vector2 startPoint;
	Vector2 endPoint;

	public float slideSpeed=1f;

	[HideInInspector]
	public bool isCanTiuch=true;

	void Awake ()
	{
		
		Application.targetFrameRate = 60;

		maxX = gameObject.transform.position.x;
		setRSScrollX2D_SnapValue (pages, intervalX);
	}
	public void setRSScrollX2D_SnapValue (int _pages, float _intervalX)
	{
		// E.g. a starting x of 0 with 3 pages and interval 5 gives stops at 0, -5 and -10, so minX
		// is -10.
		minX = maxX - ((_pages - 1) * _intervalX);
		pages = _pages;
		intervalX = _intervalX;
	}

	// Use this for initialization
	void Start ()
	{
		isTouch = false;
		isMouseUp = false;
		isCanTiuch = true;
	}

	// Update is called once per frame
	void Update ()
	{		
		
		if (Input.GetButtonDown ("Fire1")) {
			Vector2 _fingerPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			
			RaycastHit2D _rayHit2D = Physics2D.Raycast (_fingerPosition, Vector2.zero);
			if (_rayHit2D.transform == transform) {
				
				movingVariable = 0;
				isTouch = true;
				isMouseUp = false;
				isCanTiuch = true;
				startPoint = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
				endPoint = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
			}

			if (touchObjectTag != string.Empty) {
				allObject = GameObject.FindGameObjectsWithTag (touchObjectTag);
				foreach (GameObject _newObject in allObject) {
					if (_rayHit2D.transform == _newObject.transform) {
						
						movingVariable = 0;
						isTouch = true;
						isMouseUp = false;
						isCanTiuch = true;
						startPoint = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
						endPoint = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
					}
				}
			}
		} else if (Input.GetButtonUp ("Fire1")) {
			isTouch = false;
			isMouseUp = true;
		}

		if (isTouch) {
			endPoint = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
			movingVariable = worldXFormScreenX (endPoint.x) - worldXFormScreenX (startPoint.x);
			transform.Translate (movingVariable, 0, 0);
			startPoint = endPoint;
			if (Mathf.Abs (movingVariable) > 0.03f) {
				
				isCanTiuch = false;
				
			}
				
			isMouseUp = false;
			
		} else if (isMouseUp) {
			
			if (transform.position.x < minX) {
				landingx = minX;
			} else if (transform.position.x > maxX) {
				landingx = maxX;
			} else {
				// Picks the page whose stop lies within half an interval: at x -7 with interval 5,
				// page 1 spans -7.5 to -2.5, so the object lands on -5. A position exactly on a
				// half-way boundary matches no page and keeps the previous landingx.
				for (int i=0; i < pages; i++) {
					if (transform.position.x > (maxX - i * intervalX - intervalX / 2)) {
						if (transform.position.x < (maxX - i * intervalX + intervalX / 2)) {
							landingx = maxX - i * intervalX;
						}
					}
				}
			}


				

				// Moves a fixed fraction of the remaining distance each frame, about 0.2 at 60 fps
				// with slideSpeed 1, then sets the exact position once a step falls under 0.001.
				// isMouseUp stays set, so this runs every frame until the next press.
				movingVariable = (landingx - gameObject.transform.position.x) * Time.deltaTime * 12 * slideSpeed;

				if (Mathf.Abs (movingVariable) > 0.001f) {
					gameObject.transform.Translate (movingVariable, 0, 0);
				
				} else {
					
					movingVariable = 0;
					gameObject.transform.position = new Vector3 (landingx, transform.position.y, transform.position.z);
					
				}
				
			
	
			isTouch = false;
	}

	}

	float worldXFormScreenX (float mouseX)
	{
		return Camera.main.ScreenToWorldPoint (new Vector3 (mouseX, 0f, 0f)).x;
	}
}
