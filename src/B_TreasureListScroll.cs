/*
 * Builds a scrolling list of treasure items and moves it by touch. CreateItem records the scroll
 * target's start, and GenerateObjects spawns one itemObjects[0] copy per treasure under this
 * object and derives the scroll bounds and stop count. Update starts a drag only when a press
 * lands on a spawned item, moves scrollTarget by the pointer's world-space motion while held, and
 * after release eases it to the nearest snap stop, one delta apart. Other code reaches it through
 * the static instance set in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class B_TreasureListScroll : MonoBehaviour {
    public bool testMode = false;
    private Vector3 originPosition;
    public GameObject[] itemObjects = new GameObject[1];
    public List<GameObject> currentObjects = new List<GameObject>();
    public Vector3 origin;
    public Vector3 delta;

    public static B_TreasureListScroll instance { get; private set; }
    private RSScrollX2D_Snap scrollScript;

    public GameObject scrollTarget;
    public string colliderTag;
    public bool horizontal;
    public bool vertical;

    public int objectsInPage;//一頁顯示的物件數
    public int totalCount;//物件數
    public int slideSpeed;//滑動速度

    private float landingX;
    private float landingY;

    private Vector2 movingVariable;
    private Vector2 startPoint;
    private Vector2 endPoint;

    private bool moving;
    private bool isMouseUp;

    // these variables are used after touch is released
    private float maxX;//顯示物件第一格X位置
    private float maxY;//顯示物件第一格Y位置
    private float minX;//顯示物件最後一格X位置
    private float minY;//顯示物件最後一格Y位置
    /// <summary>
    /// Number of items beyond one screen, which is also the index of the last snap stop.
    /// </summary>
    private int pages = 0;//多餘顯示格數
    
    private bool scrollable;

    public List<Treasure> itemList;

    void Awake() {
        Debug.Log("B_TreasureListScroll");
        instance = this;
        Application.targetFrameRate = 60;
    }

    void Start()
    {
        scrollable = true;
    }

    // Update is called once per frame
    void Update()
    {

        //  for test 不同的間距大小
        if (testMode)
        {
            // Overrides each item's local position every frame, so items follow origin and delta
            // as they are edited.
            for (int i = 0; i < currentObjects.Count; i++)
            {
                currentObjects[i].transform.localPosition = origin + delta * i;
            }
        }

        if (Input.GetButtonDown("Fire1"))
        {
            // A raycast with a zero direction returns the collider under the point; with no hit
            // its transform is null and matches no item.
            Vector2 testPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D raycastHit = Physics2D.Raycast(testPoint, Vector2.zero);

            foreach (GameObject item in currentObjects)
            {
                //If the scroll area was touched, start scrolling
                if (raycastHit.transform == item.transform)
                {
                    moving = true;
                    isMouseUp = false;

                    // Start and end are both set to the press point, so the first drag frame moves
                    // nothing.
                    startPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                    endPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                }
            }
        }
        //  如果手釋放
        else if (Input.GetButtonUp("Fire1"))
        {
            moving = false;
            isMouseUp = true;
            movingVariable = Vector2.zero;
        }

        if (scrollable) {
            //  如果滾動狀態
            if (moving) {
                // startPoint is advanced to endPoint below, so movingVariable is only this frame's
                // pointer motion in world units.
                endPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                movingVariable = worldPoint(endPoint) - worldPoint(startPoint);
                if (vertical) {
                    scrollTarget.transform.Translate(0, movingVariable.y, 0);
                }
                if (horizontal) {
                    scrollTarget.transform.Translate(movingVariable.x, 0, 0);
                }
                startPoint = endPoint;
            }
            //  如果手釋放
            else if (isMouseUp) {
                //  垂直情況
                if (vertical) {
                    //  如果卷軸位於最上方
                    if (scrollTarget.transform.position.y > maxY) {
                        // isMouseUp stays true after release, so this branch runs every frame and
                        // holds the target on its stop. These bounds are ordered only when delta.y
                        // is negative, which makes maxY = minY - pages * delta.y the larger value.
                        landingY = maxY;
                    }
                    //  如果卷軸位於最下方
                    else if (scrollTarget.transform.position.y < minY) {
                        landingY = minY;
                    }
                    else {
                        for (int i = 0; i <= pages; i++) {
                            // Stop i sits at minY - i * delta.y; with negative delta.y this is a
                            // window of half a spacing either side of it. A position exactly on a
                            // window edge matches no stop and keeps the previous landingY.
                            if (scrollTarget.transform.position.y < minY - i * delta.y - delta.y / 2 && scrollTarget.transform.position.y > minY - i * delta.y + delta.y / 2) {
                                landingY = minY - i * delta.y;
                            }
                        }
                    }
                    // Moves a fixed fraction of the remaining gap each frame: at 60 fps and
                    // slideSpeed 1, deltaTime * 12 is about 0.2, so 20% per frame; once the step
                    // is under 0.001 the target is set exactly on the stop.
                    movingVariable.y = (landingY - scrollTarget.transform.position.y) * Time.deltaTime * 12 * slideSpeed;
                    if (Mathf.Abs(movingVariable.y) > 0.001f) {
                        scrollTarget.transform.Translate(0, movingVariable.y, 0);
                    }
                    else {
                        movingVariable.y = 0f;
                        scrollTarget.transform.position = new Vector3(scrollTarget.transform.position.x, landingY, scrollTarget.transform.position.z);
                    }
                }
                //  水平情況
                if (horizontal) {
                    if (scrollTarget.transform.position.x < minX) {
                        landingX = minX;
                    }
                    else if (scrollTarget.transform.position.x > maxX){
                        landingX = maxX;
                    }
                    else{ 
                        // Example: maxX 0, delta.x 2, pages 3 give stops 0, -2, -4, -6; a release
                        // at -2.7 falls in the window (-3, -1) of stop 1 and lands on -2.
                        for (int i = 0; i <= pages; i++){
                                if (scrollTarget.transform.position.x > maxX - i * delta.x - delta.x / 2 && scrollTarget.transform.position.x < maxX - i * delta.x + delta.x / 2){
                                landingX = maxX - i * delta.x;
                            }
                        }
                    }
                    movingVariable.x = (landingX - scrollTarget.transform.position.x) * Time.deltaTime * 12 * slideSpeed;
                    if (Mathf.Abs(movingVariable.x) > 0.001f){
                        scrollTarget.transform.Translate(movingVariable.x, 0, 0);
                    }
                    else{
                        movingVariable.x = 0f;
                        scrollTarget.transform.position = new Vector3(landingX, scrollTarget.transform.position.y, scrollTarget.transform.position.z);
                    }
                }
            }
        }
    }

    //  產生所需數量的物件並依序依到
    void GenerateObjects()
    {
        // remove previous child
        for (int i = 0; i < currentObjects.Count; i++)
        {
            DestroyObject(currentObjects[i]);
        }
        currentObjects.Clear();

        // The target returns to originPosition before rebuilding, so the bounds below are measured
        // from the start position.
        scrollTarget.transform.position = originPosition;

        for (int i = 0; i < itemList.Count; i++) {
            GameObject temp = (GameObject)Instantiate(itemObjects[0], origin + delta * i, Quaternion.identity);
            temp.transform.parent = gameObject.transform;
            temp.transform.localPosition = origin + delta * i;
            temp.GetComponent<F_Treasues_Prefab>().treasure = itemList[i];
            currentObjects.Add(temp);

        }
        totalCount = currentObjects.Count;
        maxX = scrollTarget.transform.position.x;
        minY = scrollTarget.transform.position.y;
        // The first stop is the target's current position. Example: 8 treasures with objectsInPage
        // 5 give pages 3 and minX = maxX - 3 * delta.x.
        pages = totalCount - objectsInPage;
        minX = maxX - pages * delta.x;
        maxY = minY - pages * delta.y;

        if (pages <= 0) {//如果物件數量不足一頁，關掉卷軸功能
            scrollable = false;
        } else {
            scrollable = true;
        }
    }

    public void CreateItem(List<Treasure> treasures) {
        itemList = treasures;
        // originPosition is read from the target before GenerateObjects moves the target back to
        // it.
        originPosition = scrollTarget.transform.position;
        GenerateObjects();
    }

    private Vector2 worldPoint(Vector2 vector) {
        return Camera.main.ScreenToWorldPoint(vector);
    }


}
