/*
 * Builds one row per friend under scrollTarget, spacing rows by delta, and lets the list be
 * dragged while the mouse is held on a row. On release it eases the list toward a bound or the
 * nearest row step. GenerateObjects runs from Start and must finish before Update uses the bounds
 * and page count it computes. Awake publishes the component as a static instance.
 */
using UnityEngine;
using System.Collections.Generic;

using LitJson;

public class I_Sent_ScrollItemScript : MonoBehaviour {
	public bool testMode;
	
	private Vector3 originPosition;
	public Vector3 origin;
	public Vector3 delta;
	public GameObject scrollTarget;
	public string colliderTag;
	public bool horizontal;
	public bool vertical;
	public int objectsInPage;
	public int totalCount;
	public int slideSpeed;
	
	/// <summary>
	/// The snap target from the last release; it carries over between frames until the next release
	/// sets it again.
	/// </summary>
	private float landingX;
	private float landingY;
	
	private Vector2 movingVariable;
	private Vector2 startPoint;
	private Vector2 endPoint;
	private bool moving;
	private bool isMouseUp;
	
	private float maxX;
	private float maxY;
	private float minX;
	private float minY;
	/// <summary>
	/// The number of rows beyond objectsInPage, which is also the index of the last snap step the
	/// release loops test.
	/// </summary>
	private int pages;
	private bool scrollable;
	
	public GameObject[] itemObjects;
	public List<GameObject> currentObjects = new List<GameObject>();
	public int currentDisplay;

	private void Awake () {
		instance = this;
		Application.targetFrameRate = 60;
	}
	
	void Start () {
		scrollable = true; 
		originPosition = scrollTarget.transform.position;
		Debug.Log("x = " + scrollTarget.transform.position.x + "y = " +
		          scrollTarget.transform.position.y + "z = " +
		          scrollTarget.transform.position.z);
		GenerateObjects();
	}
	
	
	void Update () {
		if (testMode) {
			for (int i = 0; i < currentObjects.Count; i++) {
				// In test mode rows are laid out again every frame, so edits to origin or delta
				// show at once.
				currentObjects[i].transform.localPosition = origin + ( delta * i );
			}
		}
		
		if (Input.GetButtonDown ("Fire1")) {
			Vector2 touchPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// A ray with zero direction picks the collider under the pointer; a drag starts only
			// if that hit is a row's own root transform.
			RaycastHit2D hit = Physics2D.Raycast (touchPosition, Vector2.zero);
			foreach (GameObject item in currentObjects) {
				if (hit.transform == item.transform) {
					moving = true;
					isMouseUp = false;
					startPoint = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
					endPoint = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
				}
			}
		} else if (Input.GetButtonUp ("Fire1")) {
			moving = false;
			isMouseUp = true;
			movingVariable = Vector2.zero;
		}
		
		if (scrollable) {
			if (moving) {
				endPoint = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
				// Screen points are turned into world units, and startPoint then moves to
				// endPoint, so each frame translates only by that frame's movement.
				movingVariable = worldPoint (endPoint) - worldPoint (startPoint);
				if (vertical) {
					scrollTarget.transform.Translate (0, movingVariable.y, 0);
				}
				if (horizontal) {
					scrollTarget.transform.Translate (movingVariable.x, 0, 0);
				}
				startPoint = endPoint;
			} else if (isMouseUp) {
				if (vertical) {
					if (scrollTarget.transform.position.y > maxY) {
						landingY = maxY;
					} else if (scrollTarget.transform.position.y < minY) {
						landingY = minY;
					} else {
						for (int j = 0; j <= pages; j++) {
							// With minY 0, delta.y -1 and a release at 1.3, j = 1 gives the window
							// from 0.5 to 1.5, so landingY becomes 1.
							if (scrollTarget.transform.position.y < (minY - (j * delta.y) - (delta.y/2))) {
								if (scrollTarget.transform.position.y > (minY - (j * delta.y) + (delta.y/2))) {
									landingY = (minY - (j * delta.y));
								}
							}
						}
					}
					// Each frame covers a share of the remaining gap: at 60 fps with slideSpeed 1
					// that is 12/60, or 0.2 of it. Once the step drops below 0.001 the position is
					// set exactly.
					movingVariable.y = (landingY - scrollTarget.transform.position.y) * Time.deltaTime * 12 * slideSpeed;
					if (Mathf.Abs (movingVariable.y) > 0.001f) {
						scrollTarget.transform.Translate (0, movingVariable.y, 0);
					} else {
						movingVariable.y = 0f;
						scrollTarget.transform.position = new Vector3 (scrollTarget.transform.position.x, landingY, scrollTarget.transform.position.z);
					}
				}
				
				if (horizontal) {
					// maxX is the start x and minX lies pages * delta.x to its left, so with a
					// positive delta.x the list slides left to show later rows.
					if (scrollTarget.transform.position.x < minX) {
						landingX = minX;
					} else if (scrollTarget.transform.position.x > maxX) {
						landingX = maxX;
					} else {
						for (int j = 0; j <= pages; j++) {
							if (scrollTarget.transform.position.x > (maxX - (j * delta.x) - (delta.x/2))) {
								if (scrollTarget.transform.position.x < (maxX - (j * delta.x) + (delta.x/2))) {
									landingX = (maxX - (j * delta.x));
								}
							}
						}
					}
					movingVariable.x = (landingX - scrollTarget.transform.position.x) * Time.deltaTime * 12 * slideSpeed;
					if (Mathf.Abs (movingVariable.x) > 0.001f) {
						scrollTarget.transform.Translate (movingVariable.x, 0, 0);
					} else {
						movingVariable.x = 0f;
						scrollTarget.transform.position = new Vector3 (landingX, scrollTarget.transform.position.y, scrollTarget.transform.position.z);
					}
				}
			}
		}
	}

	
	public void GenerateObjects () {
		for (int i = 0; i < currentObjects.Count; i++) {
			// Old rows are destroyed first, so calling this again does not leave duplicate rows.
			DestroyObject(currentObjects[i]);
		}
		currentObjects.Clear();

		List<FriendsListForm> friends = I_Data.instance.friendsList;

		for (int i = 0; i < friends.Count; i++) {
			GameObject item = Instantiate(itemObjects[0]) as GameObject;
			item.transform.parent = scrollTarget.transform;
			item.transform.localPosition = origin + ( delta * i );
			currentObjects.Add(item);

			// Passes the row index, photo URL, name and the canSend flag; the row destroys its
			// send button when that flag is true.
			item.GetComponent<I_Send_Data>().setData(i, friends[i].fri_photo_url, friends[i].fri_name, friends[i].canSend);

		}
		
		// The target goes back to its start position before the bounds are taken, so the bounds
		// always measure from that start.
		scrollTarget.transform.position = originPosition;
		totalCount = currentObjects.Count;
		maxX = scrollTarget.transform.position.x;
		minY = scrollTarget.transform.position.y;
		// With 10 friends and objectsInPage 4, pages is 6; 4 or fewer friends give 0 or less and
		// turn scrolling off.
		pages = totalCount - objectsInPage;
		minX = maxX - pages * delta.x;
		maxY = minY - pages * delta.y;
		if (pages <= 0) {
			scrollable = false;
		} else {
			scrollable = true;
		}
	}
	
	Vector2 worldPoint (Vector2 vector) {
		return Camera.main.ScreenToWorldPoint (vector);
	}
	
	public static I_Sent_ScrollItemScript instance { get; private set; }

}
