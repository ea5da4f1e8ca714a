/*
 * Builds one item per saved soldier under scrollTarget, lets the player drag the list, then eases
 * it to the nearest whole-item position. A press counts only if its raycast hits a current item,
 * and while it is held each frame moves scrollTarget by the pointer's world-space movement. On
 * release, Update picks a landing spot inside bounds that GenerateObjects computes.
 * GenerateObjects must therefore run before any scrolling, and again whenever the soldier list
 * changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class K_ScrollItemScript : MonoBehaviour {

	//Test Mode
	public bool testMode;

	//Set Init Values
	private Vector3 originPosition;
	/// <summary>
	/// Local position of the first item; item i sits at origin + delta * i.
	/// </summary>
	public Vector3 origin;
	public Vector3 delta;
	public GameObject scrollTarget;
	public string colliderTag;
	public bool horizontal;
	public bool vertical;
	public int objectsInPage;
	public int totalCount;
	public int slideSpeed;


	//Scroll Values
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
	private int pages;
	private bool scrollable;	
	public bool isCanTiuch = true;
	public bool isTiuch;
	
	//Objects
	public GameObject[] itemObjects;
	public List<GameObject> currentObjects = new List<GameObject>();
	public int currentDisplay;

	/// <summary>
	/// Set in Awake, so it refers to the last instance to wake.
	/// </summary>
	public static K_ScrollItemScript instance { get; private set; }

	private List<Soldier> soldierList;

	void Awake(){
		instance = this;
		Application.targetFrameRate = 60;
	}


	// Use this for initialization
	void Start () {
		scrollable = true;
		isCanTiuch = true;
		// Captured before GenerateObjects, which moves scrollTarget back to this point on every
		// rebuild.
		originPosition = scrollTarget.transform.position;
		GenerateObjects ();
	}
	
	// Update is called once per frame
	void Update () {

		// Lays the items out again every frame, so changes to origin or delta in the Inspector
		// show at once.
		if(testMode){
			for(int i = 0; i < currentObjects.Count; i++){
				currentObjects[i].transform.localPosition = origin + delta * i;
			}
		}
		
		if (Input.GetButtonDown ("Fire1")) {	
			Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			RaycastHit2D hitInfo = Physics2D.Raycast (pos, Vector2.zero);
			// A drag starts only when the pressed point hits one of the generated items; presses
			// elsewhere leave moving false.
			foreach(GameObject item in currentObjects)
			{
				if (hitInfo.transform == item.transform){
			
					moving = true;
					isCanTiuch = true;
					K_Data.scrollClick = true;
					isTiuch = true;
					K_Data.scrollTouch = true;
	
					isMouseUp = false;
			
					startPoint = new Vector2 (Input.mousePosition.x,Input.mousePosition.y);
					endPoint = new Vector2 (Input.mousePosition.x,Input.mousePosition.y);
				}
			}	
		} else if (Input.GetButtonUp ("Fire1")) {
			moving = false;
			isMouseUp= true;
			movingVariable = Vector2.zero;
			
			isTiuch = false;

		}
		
		

		
		if(scrollable){

			//Move function
			if (moving) {
				endPoint = new Vector2 (Input.mousePosition.x,Input.mousePosition.y);
				// Movement since the last frame in world units; startPoint is advanced to endPoint
				// below, so each frame applies only the new increment.
				movingVariable = worldPoint(endPoint) - worldPoint(startPoint);
				
				float deltaY = worldPoint(endPoint).y - worldPoint(startPoint).y;
				// Once the pointer moves more than 0.5 world units vertically within one frame,
				// the gesture is marked as a drag by clearing isCanTiuch and K_Data.scrollClick.
				if (Mathf.Abs(deltaY) > 0.5f)
				{
					isCanTiuch = false;
					K_Data.scrollClick = false;
				}
				if(vertical){
					scrollTarget.transform.Translate(0, movingVariable.y, 0);
				}
				if(horizontal){
					scrollTarget.transform.Translate(movingVariable.x, 0, 0);
				}

				startPoint = endPoint;
				
			} else if (isMouseUp) { //Move to Landing position
				//Vertical
				if(vertical){
					// Overscroll past either end lands on that end; otherwise the loop picks the
					// step minY - i * delta.y whose half-step window holds the current y.
					if(scrollTarget.transform.position.y > maxY){
						landingY = maxY;
					}else if(scrollTarget.transform.position.y < minY){
						landingY = minY;
					}else{
						for(int i = 0; i <= pages; i++){
							if(scrollTarget.transform.position.y < minY - i * delta.y - delta.y/2f && scrollTarget.transform.position.y > minY - i * delta.y + delta.y/2f){
								landingY = minY - i * delta.y;
							}
						}
					}
					// Eases toward landingY by a share of the remaining distance each frame; at 60
					// fps dt is about 0.0167, so with slideSpeed 1 the factor is about 0.2 and a
					// gap of 1.0 shrinks by 0.2 this frame.
					movingVariable.y = (landingY - scrollTarget.transform.position.y) * Time.deltaTime * 12f * slideSpeed;
					if(Mathf.Abs(movingVariable.y) > .001f){
						scrollTarget.transform.Translate(0, movingVariable.y, 0);
					}else{
						// Once the step is 0.001 or less, the position snaps exactly to landingY
						// and the easing stops.
						movingVariable.y = 0;
						scrollTarget.transform.position=new Vector3(scrollTarget.transform.position.x, landingY, scrollTarget.transform.position.z);
					}
				}
				
				//Horizontal
				if(horizontal){
					// Mirrors the vertical case but measures steps down from maxX.
					if(scrollTarget.transform.position.x < minX){
						landingX = minX;
					}else if(scrollTarget.transform.position.x > maxX){
						landingX = maxX;
					}else{
						for(int i = 0; i <= pages; i++){
							if(scrollTarget.transform.position.x > maxX - i * delta.x - delta.x/2f && scrollTarget.transform.position.x < maxX - i * delta.x + delta.x/2f){	
								landingX = maxX - i * delta.x;
							}
						}
					}
					movingVariable.x = (landingX - scrollTarget.transform.position.x) * Time.deltaTime * 12f * slideSpeed;
					if(Mathf.Abs(movingVariable.x) > .001f){
						scrollTarget.transform.Translate(movingVariable.x, 0, 0);					
					}else{
						movingVariable.x = 0;
						scrollTarget.transform.position=new Vector3(landingX, scrollTarget.transform.position.y, scrollTarget.transform.position.z);
					}
				}
			}
		}

	}
	
	/// <summary>
	/// currentDisplay only moves between 0 and 1, and each change rebuilds the list.
	/// </summary>
	public void nextDisplay(){
		if(currentDisplay < 1){
			currentDisplay+=1;
			GenerateObjects();
		}
	}
	
	public void backDisplay(){
		if(currentDisplay > 0){
			currentDisplay-=1;
			GenerateObjects();
		}
	}
	
	public void GenerateObjects() {

		soldierList = GameLoader.instance.saveData.GetSolderList ();
		
		// Old items are destroyed and the list emptied before rebuilding, so repeated calls don't
		// stack copies.
		for(int i = 0; i < currentObjects.Count; i++){		
			DestroyObject(currentObjects[i]);
		}
		currentObjects.Clear();

		for(int i = 0; i < soldierList.Count; i++){
			
			// Every soldier uses the first prefab, and setData is passed false for the clicked
			// flag.
			GameObject obj = (GameObject)Instantiate(itemObjects[0]);
			obj.transform.parent = scrollTarget.transform;
			obj.transform.localPosition = origin + delta * i;	
			
			currentObjects.Add(obj);
			Debug.Log ("i = " + i + " , SoldierType = " + soldierList[i].SoldierType + " , Level = " + soldierList[i].Level);
			obj.GetComponent<K_TeamData>().setData(soldierList[i].SoldierType, soldierList[i].Level,soldierList[i].Cost, soldierList[i].SN,
			                                       false, soldierList[i].ATK, soldierList[i].Speed, soldierList[i].CD, soldierList[i].HP);
		}	
	
		// Bounds assume the list starts at originPosition. Example: 8 soldiers, objectsInPage 3
		// and delta.y -1.5 give pages 5 and maxY = minY + 7.5.
		scrollTarget.transform.position = originPosition;
		totalCount = currentObjects.Count;
		maxX = scrollTarget.transform.position.x;
		minY = scrollTarget.transform.position.y;
		pages = totalCount - objectsInPage;
		minX = maxX - pages * delta.x;
		maxY = minY - pages * delta.y;
		// An empty list, or one no longer than a page, gives pages <= 0 and turns off both
		// dragging and snapping.
		if(pages <= 0){
			//disable scrolling if there is not enough objects to scroll
			scrollable = false;
		}else{
			scrollable = true;
		}

	}
	
	Vector2 worldPoint(Vector2 vector){
		return Camera.main.ScreenToWorldPoint(vector);
	}

}
