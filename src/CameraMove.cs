/*
 * Pans an orthographic camera by touch. One finger drags it by the world distance the finger moved
 * since the last frame. Two fingers drag it so that the world point first under their midpoint
 * follows that midpoint. ori and center hold each gesture's state, and the zero vector means the
 * gesture has not started. Each branch clears the other's state, so switching finger counts starts
 * a fresh drag.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {
    private Vector3 ori;
    private Vector3 now;
    private Vector3 velocity;
    private Vector3 center = new Vector3(0, 0, 0);
    private Vector3 zero = new Vector3(0, 0, 0);

    /// <summary>
    /// World-space edges of the area the camera may show, set in the Inspector.
    /// </summary>
    public float left;
    public float top;
    public float right;
    public float bottom;

    void Start ()
    {
		Application.targetFrameRate = 120; 
    }
    // Update is called once per frame

    void Update ()
	{ 
		if (Input.touches.Length == 1) {
			center=zero ; 
			Touch myTouch = Input.GetTouch (0);
			// ori is zero only when a one-finger drag begins, so the first frame records the touch
			// and moves by nothing.
			if (ori == new Vector3 (0, 0, 0)) {
				ori = new Vector3 (myTouch.position.x, myTouch.position.y, 0);  
			}
			now = new Vector3 (myTouch.position.x, myTouch.position.y, 0); 
			// Both points go through the same camera, so the difference is the world distance the
			// finger moved. Dragging right gives a negative x, which moves the camera left so the
			// map follows the finger.
			Vector3 move = GetComponent<Camera> ().ScreenToWorldPoint (ori) - GetComponent<Camera> ().ScreenToWorldPoint (now);

			Vector3 position = GetComponent<Camera> ().transform.position;
		
			// Half the view's width in world units is orthographicSize times the screen's aspect
			// ratio. With size 5 on a 1920 by 1080 screen it is about 8.89, so x stays between
			// left + 8.89 and right - 8.89. A move past either limit snaps to that limit.
			if (position.x + move.x < left + GetComponent<Camera> ().orthographicSize / Screen.height * Screen.width)
				position.x = left + GetComponent<Camera> ().orthographicSize / Screen.height * Screen.width;
			else if (position.x + move.x > right - GetComponent<Camera> ().orthographicSize / Screen.height * Screen.width)
				position.x = right - GetComponent<Camera> ().orthographicSize / Screen.height * Screen.width;
			else
				position.x = position.x + move.x;
		
		
			if (position.y + move.y < bottom + GetComponent<Camera> ().orthographicSize)
				position.y = bottom + GetComponent<Camera> ().orthographicSize;
			else if (position.y + move.y > top - GetComponent<Camera> ().orthographicSize)
				position.y = top - GetComponent<Camera> ().orthographicSize;
			else
				position.y = position.y + move.y;
		
			GetComponent<Camera> ().transform.position = new Vector3 (position.x, 1.5f, position.z);
		
			// Making this frame's touch the next frame's start keeps each move incremental.
			ori = now;

		} else if (Input.touches.Length == 2) {
			// Clearing ori makes a later single touch start a new drag instead of jumping from an
			// old point.
			ori = zero;
			Touch myTouch1 = Input.GetTouch (0);
			Touch myTouch2 = Input.GetTouch (1);
			// center is fixed in world coordinates when the two-finger gesture begins.
			if (center == zero) {
				Vector2 v = (myTouch1.position + myTouch2.position)/2;
				center = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(v.x,v.y,0));
			}
		
			Vector2 t = (myTouch1.position + myTouch2.position)/2;
			Vector3 vec = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(t.x,t.y,0));

			// vec is recomputed each frame from the camera's new position, so this offset keeps
			// the starting world point under the fingers' midpoint.
			Vector3 move = center - vec;

		
			Vector3 position = GetComponent<Camera>().transform.position;
			if (position.x + move.x < left + GetComponent<Camera>().orthographicSize/Screen.height * Screen.width)
				position.x = left + GetComponent<Camera>().orthographicSize/Screen.height * Screen.width;
			else if (position.x + move.x > right - GetComponent<Camera>().orthographicSize/Screen.height * Screen.width)
				position.x = right - GetComponent<Camera>().orthographicSize/Screen.height * Screen.width;
			else
				position.x = position.x + move.x;
		
		
			if (position.y + move.y < bottom + GetComponent<Camera>().orthographicSize)
				position.y = bottom + GetComponent<Camera>().orthographicSize;
			else if (position.y + move.y > top - GetComponent<Camera>().orthographicSize)
				position.y = top - GetComponent<Camera>().orthographicSize;
			else
				position.y = position.y + move.y;
		
			GetComponent<Camera>().transform.position = new Vector3(position.x, 1.5f, position.z);
		} 
		else
		if (ori != zero || center != zero) {
			ori = zero;
			center = zero;
		}


		Vector3 pos = transform.position;
		if (pos.x < left + GetComponent<Camera>().orthographicSize / Screen.height * Screen.width)
			pos.x = left + GetComponent<Camera>().orthographicSize / Screen.height * Screen.width;
		else if (pos.x > right - GetComponent<Camera>().orthographicSize / Screen.height * Screen.width)
			pos.x = right - GetComponent<Camera>().orthographicSize / Screen.height * Screen.width;

		if (pos.y < bottom + GetComponent<Camera>().orthographicSize)
			pos.y = bottom + GetComponent<Camera>().orthographicSize;
		else if (pos.y > top - GetComponent<Camera>().orthographicSize)
			pos.y = top - GetComponent<Camera>().orthographicSize;
	}
}
