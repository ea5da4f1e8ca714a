using UnityEngine;
using System.Collections.Generic;
using Facebook;

public class I_Get_ScrollItemScript : MonoBehaviour {

	public bool testMode;

	public GameObject[] itemObjects;

	public List<GameObject> currentObjects = new List<GameObject>();
	public int currentDisplay;
	
	// In Unity3D, (0, 0) is the middle of the screen
	// To locate gameObject, please use this part
	private Vector3 originPosition;
	public Vector3 origin;
	public Vector3 delta;
	public GameObject scrollTarget;		// ref gameObject will be moved
	public string colliderTag;			// to detect where to touch
	public bool horizontal;
	public bool vertical;
	public int objectsInPage;
	public int totalCount;

	public int slideSpeed;

	public static I_Get_ScrollItemScript instance {get; private set;}
	
	void Awake() {
		instance = this;
		Application.targetFrameRate = 60;
	}
	
	void Start() {
		scrollable = true;
		originPosition = scrollTarget.transform.position;
	}
	
	private float landingX;
	private float landingY;

	private Vector2 movingVariable = Vector2.zero;
	private Vector2 startPoint;
	private Vector2 endPoint;
	private bool moving;
	private bool isMouseUp;

	private float maxX;
	private float maxY;
	private float minX;
	private float minY;

	private int pages;
	private bool scrollable;

	void Update () {
		// Test Mode the update position
		if(testMode)
		{
			for(int i=0; i < currentObjects.Count; i++)
			{
				currentObjects[i].transform.localPosition = origin + delta * i;
			}
		}
		
		#region Get Exact Touch Points
		// using Input.GetButtonDown could check the touch status and location (down)
		if(Input.GetButtonDown("Fire1"))
		{
			// turn the touch location (on screen, not the real world on device) into world location
			Vector2 touch = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			// new a ray
			RaycastHit2D hit = Physics2D.Raycast(touch, Vector2.zero);
			
			// transform collision detect
			
			
			foreach(GameObject go in currentObjects)
			{
				if(hit.transform == go.transform)
				{
					// start record the point
					moving = true;
					isMouseUp = false;
					startPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
					
					// to avoid move too fast
					endPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				}
			}
			
			
		}
		else if(Input.GetButtonUp("Fire1"))
		{
			moving = false;
			isMouseUp = true;
			movingVariable = Vector2.zero;
		}
		#endregion
		
		#region Modifiy the moving/ adjusting part
		if(scrollable)
		{
			if(moving)
			{
				// record how many pixels have been moved
				endPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				// just like Operating System pseudo coordinate correction
				movingVariable = worldPoint(endPoint) - worldPoint(startPoint);
				if(vertical)
				{
					// move the object
					scrollTarget.transform.Translate(0,movingVariable.y, 0);
				}
				
				if(horizontal)
				{
					scrollTarget.transform.Translate(movingVariable.x, 0, 0);
				}
				
				// update startPoint for next frame moving
				startPoint = endPoint;
			}
			else if(isMouseUp)
			{
				// adjust the page
				
				// vertical
				if(vertical)
				{
					
					// boundary check with maxY and minY
					if(scrollTarget.transform.position.y > maxY)
					{
						landingY = maxY;
					}
					else if(scrollTarget.transform.position.y < minY)
					{
						landingY = minY;
					}
					else
					{
						// seek for the nearest y
						for(int i = 0 ; i <= pages ; i ++)
						{
							if(scrollTarget.transform.position.y < (minY - i * delta.y - delta.y/2))
							{
								if(scrollTarget.transform.position.y > (minY - i * delta.y + delta.y/2))
								{
									// found it!
									landingY = (minY - i * delta.y);
								}
							}
						}
					}
					
					// add ease out speed. The increment will get smaller as scrollTarget's position goes to landing point
					movingVariable.y = (landingY - scrollTarget.transform.position.y) * Time.deltaTime * 12 * slideSpeed;
					if(Mathf.Abs(movingVariable.y) > 0.001f){
						scrollTarget.transform.Translate(
							0f,
							movingVariable.y,
							0f);
					}
					else{
						movingVariable.y = 0;
						
						// to guarantee the final ending point
						scrollTarget.transform.position = new Vector3(
							scrollTarget.transform.position.x,
							landingY, scrollTarget.transform.position.z);
					}
				}
				
				// horizontal
				if(horizontal)
				{
					
					// boundary check with minX and maxX
					// due to horizontal x will start from left, so easier to design conditional expression than vertical boundary check
					if(scrollTarget.transform.position.x < minX)
					{
						landingX = minX;
					}
					else if(scrollTarget.transform.position.x > maxX)
					{
						landingX = maxX;
					}
					else
					{
						// seek for the nearest x
						for(int i = 0 ; i <= pages ; i ++)
						{
							if(scrollTarget.transform.position.x > (maxX - i * delta.x - delta.x/2))
							{
								if(scrollTarget.transform.position.x < (maxX - i * delta.x + delta.x/2))
								{
									// found it!
									landingX = (maxX - i * delta.x);
								}
							}
						}
					}
					
					// add ease out speed. The increment will get smaller as scrollTarget's position goes to landing point
					movingVariable.x = (landingX - scrollTarget.transform.position.x) * Time.deltaTime * 12 * slideSpeed;
					if(Mathf.Abs(movingVariable.x) > 0.001f)
					{					
						scrollTarget.transform.Translate(
							movingVariable.x,
							0,
							0);
					}
					else
					{
						movingVariable.x = 0;
						
						// to guarantee the final ending point
						scrollTarget.transform.position = new Vector3(
							landingX, scrollTarget.transform.position.y, scrollTarget.transform.position.z);
					}
				}
			}
		}
		#endregion
	}
	
	public void GenerateObjects ()
	{
		// clear up the list
		for (int j = 0; j < currentObjects.Count; j++) {
			DestroyObject (currentObjects [j]);
		}
		
		currentObjects.Clear ();

		List<GiftListForm> gifts = I_Data.instance.giftList;

		// create objects
		for (int i = 0; i < gifts.Count; i++) {
			GameObject go = Instantiate<GameObject> (itemObjects [0]);
			go.transform.parent = scrollTarget.transform;
			go.transform.localPosition = origin + delta * i;
			currentObjects.Add (go);
			Debug.Log("get list create");
			go.GetComponent<I_Get_Data>().setData(gifts[i].giftId,gifts[i].from_photo_url,gifts[i].fri_name);
		}

		// reset the position
		scrollTarget.transform.position = originPosition;
		totalCount = currentObjects.Count;

		// boundary check
		maxX = scrollTarget.transform.position.x;
		minY = scrollTarget.transform.position.y;
		pages = totalCount - objectsInPage;
		
		minX = maxX - pages * delta.x;
		maxY = minY - pages * delta.y;
	
		if(pages <= 0){
			scrollable = false;
		}else{
			scrollable = true;
		}
		
	}

	private Vector2 worldPoint(Vector2 vector)
	{
		// Camera is shooting at (0, 0)
		return Camera.main.ScreenToWorldPoint(vector);
	}
}
