/*
 * Builds a horizontal strip of treasure items from the saved treasure list and lets the player
 * drag it sideways, snapping to the nearest page stop on release. Start sets the tag and spacing,
 * then calls CreateItem, which places the child items, sets pages and calls SetMaxAndMin to fix
 * the scroll bounds. Each frame, Update starts a drag when a press lands on the strip or on any
 * tagged item. While the press is held it moves the strip by the pointer's world-space x delta,
 * and after release it eases the strip toward landingx.
 */
using UnityEngine;
using System.Collections.Generic;

public class F_Treasues_List : MonoBehaviour {
	public GameObject f__treasues;
	public string touchObjectTag;
	public float slideSpeed = 1f;
	public int pages;
	[HideInInspector]
	public bool isCanTiuch = true;
	
	public float intervalX;
	public float movingVariable;
	bool isFirst = true;
	private float landingx;
	private float maxX;
	private float minX;
	private Vector2 _mouseDelta;
	private bool isTouch;
	private bool isMouseUp;
	private GameObject[] allObject;
	private Vector2 startPoint;
	private Vector2 endPoint;
 	/// <summary>
 	/// Only the difference between two calls is used, in Update.
 	/// </summary>
 	private float worldXFormScreenX(float mouseX)
    {
        return Camera.main.ScreenToWorldPoint(new Vector3(mouseX, 0, 0)).x;
    }
    void Start()
	{
		 touchObjectTag = "f__treasues";
		 intervalX = 2f;
		 List<Treasure> list = GameLoader.instance.saveData.GetTreasureList();
		 CreateItem(list.Count, list);
	}
    void Update()
    {
		if(Input.GetButtonDown("Fire1"))
		{
		    Vector2 _touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			RaycastHit2D hit = Physics2D.Raycast(_touchPos,Vector2.zero);
			// A press on the strip, or below on any tagged item, restarts the drag. startPoint and
			// endPoint both take the press position, so the first drag frame moves nothing.
			if(hit.transform == transform)
			{
				movingVariable = 0;
				isTouch = true;
				isMouseUp = false;
				isCanTiuch = true;
			    startPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				endPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			}
			if(touchObjectTag != string.Empty)
			{
				allObject = GameObject.FindGameObjectsWithTag(touchObjectTag);
      			foreach(GameObject go in allObject)
        		{ 
	          		//If the object is hit 
      				if(hit.transform == go.transform)
      				{ 
      					movingVariable = 0;
						isTouch = true;
						isMouseUp = false;
						isCanTiuch = true;
		   				startPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
          				endPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
      				}
     			}
			}
		}
		else if( Input.GetButtonUp("Fire1"))
		{
			isTouch = false;
			isMouseUp = true;
		}
				
		if (isTouch)
		{
			endPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			// This is the world-x delta since the last frame. startPoint then advances, so each
			// frame adds only its own movement.
			movingVariable = worldXFormScreenX(endPoint.x) - worldXFormScreenX(startPoint.x);
			transform.Translate(movingVariable,0,0);
			startPoint = endPoint;
			// One frame moving more than 0.03 world units marks the gesture as a swipe, and item
			// buttons then ignore their touch-up until the next press.
			if(Mathf.Abs(movingVariable) > 0.03f)
			{
			  isCanTiuch = false;
			}
			isMouseUp = false;
		}
		else if(isMouseUp)
		{
			if (transform.position.x <= minX)
			{
				landingx = minX;
			}
			else if(transform.position.x >= maxX)
			{
				landingx = maxX;
			}
			else
			{
				for(int i=0;i<=pages;i++)
				{
					// Stops are maxX, maxX-intervalX, ... for i up to pages. With intervalX 2 and
					// maxX 0, x = -2.7 lands on -2. A position exactly halfway matches no stop and
					// keeps the previous landingx.
					if(transform.position.x > maxX-i*intervalX - intervalX/2 && transform.position.x < maxX-i*intervalX+intervalX/2)
					{
						landingx = maxX-i*intervalX;
					}
				}	
			}
			// Eases toward the stop: 1 unit away at 60 fps with slideSpeed 1 moves 1 × (1/60) × 12
			// = 0.2 this frame. Below 0.001 it snaps exactly.
			movingVariable = (landingx - gameObject.transform.position.x)*Time.deltaTime*12*slideSpeed;
			if(Mathf.Abs(movingVariable) > 0.001f)
			{
				gameObject.transform.Translate(movingVariable, 0, 0);
			}
			else
			{
				movingVariable = 0;
				gameObject.transform.position = new Vector3(landingx,transform.position.y,transform.position.z);	
			}
			isTouch = false;
		}
    }
	
	public void CreateItem(int itemSize,List<Treasure> treasures)
	{
		// Five items need no scrolling, and each item past five adds a page. For example, 8 items
		// give 3 pages.
		if(itemSize<=5)
		{
			pages = 0;
		}
		else
		{
			pages = itemSize-5;
		}
		// Existing tagged items are destroyed first, so a rebuild does not stack a second set.
		allObject = GameObject.FindGameObjectsWithTag(touchObjectTag);
		if (allObject.Length == 0) {	
			for (int i = 0; i < itemSize; i++) {
				float t = i * 2;
				GameObject game_copy = (GameObject)Instantiate (f__treasues);
				game_copy.transform.parent = gameObject.transform;
				game_copy.transform.localPosition = new Vector3 (t, 0f, -5f);
				game_copy.GetComponent<F_Treasues_Prefab>().treasure = treasures[i];
                Debug.Log("type = " + treasures[i].type);
			}
			SetMaxAndMin ();

		} else {
			for (int i = 0; i < allObject.Length; i++) {
				DestroyObject (allObject [i]);
			}
			for (int i = 0; i < itemSize; i++) {
				float t = i * 2;
				GameObject game_copy = (GameObject)Instantiate (f__treasues);
				game_copy.transform.parent = gameObject.transform;
				game_copy.transform.localPosition = new Vector3 (t, 0f, -5f);
				game_copy.GetComponent<F_Treasues_Prefab>().treasure = treasures[i];
				
			}
			SetMaxAndMin ();
		}
	}
	
	/// <summary>
	/// Shifts the items now in the scene 22 units along x rather than destroying them.
	/// </summary>
	public void DestroyGameObject()
	{
		allObject = GameObject.FindGameObjectsWithTag(touchObjectTag);
		for (int i = 0; i < allObject.Length; i++) {
			allObject[i].transform.position = new Vector3 (allObject[i].transform.position.x + 22f, allObject[i].transform.position.y, allObject[i].transform.position.z);
		}
	}
	
	public void SetMaxAndMin()
	{
		// maxX is taken only on the first call, from the strip's position then, so rebuilds keep
		// the same right bound. minX lies pages × intervalX to its left: maxX 0 with 3 pages gives
		// -6.
		if (isFirst) {
			maxX = gameObject.transform.position.x;	
			isFirst = false;
		}
		minX = maxX - pages * intervalX;
	}
}
