/*
 * Builds a scrollable row or column of achievement items from the static goalList and lets the
 * player drag it, snapping to whole item steps on release. Awake decides how many items fit on
 * screen, and Start records the container's resting position. GenerateObjects rebuilds the items
 * and derives the drag limits from that position. While pressed, Update moves scrollTarget by the
 * pointer's per-frame world delta; after release it eases scrollTarget to a limit or to the
 * nearest step.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class H_ScrollItemScript : MonoBehaviour {

	public static H_ScrollItemScript instance { get; private set; }
	
	public bool testMode;
	/// <summary>
	/// Resting position of scrollTarget captured in Start. GenerateObjects resets the container to
	/// it before computing limits, so Start must run first.
	/// </summary>
	private Vector3 originPosition;
	public Vector3 origin;
	public Vector3 delta;
	public GameObject[] itemObjects;
	[HideInInspector]
	public List<GameObject> currentObjects = new List<GameObject>();
	public GameObject scrollTarget;
	
	public int currentDisplay;
	
	public string colliderTag;
	public bool horizontal;
	public bool vertical;
	public int objectsInPage;
	public int totalCount;
	
	public int slideSpeed;
	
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
	/// Item steps beyond the first screen: totalCount - objectsInPage, so 10 items with 3 per
	/// screen gives 7.
	/// </summary>
	private int pages;

	private bool scrollable;

	/// <summary>
	/// Must be assigned before GenerateObjects runs; H_Retry_But.Success sets it from the server
	/// reply.
	/// </summary>
	public static List<GetGoalList_Data> goalList;

	void Awake() {
		instance = this;
		Application.targetFrameRate = 60;

		//是否使用4：3
		if((float)Camera.main.pixelHeight / (float)Camera.main.pixelWidth < 0.75f) {
			objectsInPage = 3;
		} else {
			objectsInPage = 4;
		}
	}

	

	// Use this for initialization
	void Start () {
		scrollable = true;
		originPosition = scrollTarget.transform.position;
	}

	
	void Update () {
		if(testMode) {
			for(int i = 0; i < currentObjects.Count; i++) {
				currentObjects[i].transform.localPosition = origin + delta * i;
			}
		}
		
		if(Input.GetButtonDown("Fire1")) {
			Vector2 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			RaycastHit2D hit = Physics2D.Raycast(p, Vector2.zero);

			// Dragging starts only when the press lands on one of the generated items.
			foreach(GameObject go in currentObjects) {
				if(hit.transform == go.transform) {
					moving = true;
					isMouseUp = false;
					
					startPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
					
					endPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				}
			}
		} else if(Input.GetButtonUp("Fire1")) {
			moving = false;
			isMouseUp = true;
			movingVariable = Vector2.zero;
		}
		
		if(scrollable) {
			if(moving) {
				endPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				movingVariable = worldPoint(endPoint) - worldPoint(startPoint);
				
				if(vertical)
					scrollTarget.transform.Translate(0.0f, movingVariable.y, 0.0f);
				
				if(horizontal)
					scrollTarget.transform.Translate(movingVariable.x, 0.0f, 0.0f);
				
				// Resetting startPoint every frame makes movingVariable the movement since the
				// last frame rather than since the press.
				startPoint = endPoint;
			} else if(isMouseUp) {
				
				if(vertical) {
					if(scrollTarget.transform.position.y > maxY) {
						landingY = maxY;
					} else if(scrollTarget.transform.position.y < minY) {
						landingY = minY;
					} else {
						// Steps run from minY in units of -delta.y. With minY 0 and delta.y -2, a
						// y of 2.4 lies between 1 and 3 for i = 1, so landingY becomes 2. A
						// position outside every window keeps the previous landingY.
						for(int i = 0; i <= pages; i++) {
							if(scrollTarget.transform.position.y < minY - i*delta.y - delta.y/2 && scrollTarget.transform.position.y > minY - i*delta.y + delta.y/2) {
								landingY = minY - i*delta.y;
							}
						}
					}
					
					// Moves a fraction of the remaining distance each frame, about 0.2 at 60 fps
					// with slideSpeed 1, then snaps exactly once the step falls below 0.001.
					movingVariable.y = (landingY - scrollTarget.transform.position.y) * Time.deltaTime * 12 * slideSpeed;
					
					if(Mathf.Abs(movingVariable.y) > 0.001)
						scrollTarget.transform.Translate(0.0f, movingVariable.y, 0.0f);
					else {
						movingVariable.y = 0.0f;
						scrollTarget.transform.position = new Vector3(scrollTarget.transform.position.x, landingY, scrollTarget.transform.position.z);
					}
				}
				
				if(horizontal) {
					if(scrollTarget.transform.position.x < minX) {
						landingX = minX;
					} else if(scrollTarget.transform.position.x > maxX) {
						landingX = maxX;
					} else {
						for(int i = 0; i <= pages; i++) {
							// With maxX 0 and delta.x 2, an x of -2.7 lies between -3 and -1 for i
							// = 1, so landingX becomes -2.
							if(scrollTarget.transform.position.x > maxX - i*delta.x - delta.x/2 && scrollTarget.transform.position.x < maxX - i*delta.x + delta.x/2) {
								landingX = maxX - i*delta.x;
							}
						}
					}
					
					
					movingVariable.x = (landingX - scrollTarget.transform.position.x) * Time.deltaTime * 12 * slideSpeed;	
					
					if(Mathf.Abs(movingVariable.x) > 0.001)
						scrollTarget.transform.Translate(movingVariable.x, 0.0f, 0.0f);
					else {
						movingVariable.x = 0.0f;
						scrollTarget.transform.position = new Vector3(landingX, scrollTarget.transform.position.y, scrollTarget.transform.position.z);
					}
				}
			}
		}
	}
	
	
	public void nextDisplay() {
		// This method and backDisplay keep currentDisplay between 0 and 1.
		if(currentDisplay < 1) {
			currentDisplay ++;
			GenerateObjects();
		}
	}
	
	public void backDisplay() {
		if(currentDisplay > 0) {
			currentDisplay --;
			GenerateObjects();
		}
	}
	
	public void GenerateObjects() {
		for (int i = 0; i < currentObjects.Count; i++) {
			DestroyObject(currentObjects[i]);
		}
		currentObjects.Clear();

		string selectLang = Application.systemLanguage.ToString();

		for (int i = 0; i < goalList.Count; i++) {
			GameObject go = (GameObject) Instantiate(itemObjects[0]);
			go.transform.position = origin + delta*i;
			go.transform.parent = scrollTarget.transform;
			
			currentObjects.Add(go);
			string getText = string.Empty;
			if(selectLang.StartsWith("Chinese")) {
				getText = goalList[i].GoalContentTc;
			} else {
				getText = goalList[i].GoalContentEn;
			}
			go.GetComponent<H_Achievement_Data>().setData(goalList[i].Status, getText, goalList[i].NewBonusValue);
		}
		scrollTarget.transform.position = originPosition;
		
		
		totalCount = currentObjects.Count;
		
		maxX = scrollTarget.transform.position.x;
		minY = scrollTarget.transform.position.y;


		pages = totalCount - objectsInPage;
		
		
		minX = maxX - pages*delta.x;
		
		maxY = minY - pages*delta.y;
		
		// If no more items exist than fit on one screen, dragging is turned off.
		if(pages <= 0) {
			scrollable = false;
		} else {
			scrollable = true;
		}
	}
	
	
	private Vector2 worldPoint(Vector2 vector) {
		return Camera.main.ScreenToWorldPoint(vector);
	}
	
}
