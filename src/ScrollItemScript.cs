/*
 * Builds a row or column of item objects under this object from either the skill list or the rune
 * list, lets the player drag the scroll target, and eases it onto the nearest page stop on
 * release. Start records the target's starting position, then GenerateObjects spawns one item per
 * entry and derives the scroll bounds and page count. Update uses moving and isMouseUp, set on
 * press and release, to choose between dragging and snapping. nextDisplay and backDisplay step
 * currentDisplay between 0 and 1 and rebuild the items.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollItemScript : MonoBehaviour
{
    public bool testMode;           //testMode : TRUE -> 아이템의 위치를 값에 따라 변경해줌

    private Vector3 originPosition; //스크롤 대상의 초기 위치
    public Vector3 origin;          //뷰에 자리잡을 옵젝의 첫번째 위치
    public Vector3 delta;

    private RSScrollX2D_Snap scrollScript;

    public GameObject scrollTarget;

    public static ScrollItemScript instance { get; private set; }
    /// <summary>
    /// Prefabs indexed by currentDisplay: element 0 is spawned for skills and element 1 for runes,
    /// so the array needs both.
    /// </summary>
    public GameObject[] itemObjects = new GameObject[2];
    public string colliderTag;

    public bool horizontal;         //스크롤 방향
    public bool vertical;           //스크롤 방향

    public int objectsInPage;       //페이지 안에 보이는 오브젝트의 개수
    public int totalCount;          //정리된 오브젝트의 총 개수
    public int slideSpeed;          //스크롤 속도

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

    public List<RuneObject> itemList;
    public List<SkillObject> skillList;
    public List<GameObject> currentObjects = new List<GameObject>();

    public int currentDisplay;
    /* currentDisplay = 0 -> Skill List
     * currentDisplay = 1 -> Rune List 
     */

    void Awake()
    {
        instance = this;
        Application.targetFrameRate = 60;
    }

    // Use this for initialization
    void Start()
    {
        scrollable = true;
        // Captured before GenerateObjects because every rebuild moves the target back here and
        // measures the scroll bounds from it.
        originPosition = scrollTarget.transform.position;
        scrollScript = GetComponent<RSScrollX2D_Snap>();
        GenerateObjects();
    }

    // Update is called once per frame
    void Update()
    {
        //testMode : TRUE -> 아이템의 위치를 값에 따라 변경해줌
        if (testMode)
        {
            for (int i = 0; i < currentObjects.Count; i++)
            {
                currentObjects[i].transform.localPosition = origin + delta * i;
            }
        }

        if (Input.GetButtonDown("Fire1"))
        {
            Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A zero-direction ray only reports the collider under the point; with no hit,
            // hit.transform is null and matches no item, so a drag starts only on a current item.
            RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero);

            foreach (GameObject obj in currentObjects)
            {
                if (hit.transform == obj.transform)
                {
                    moving = true;
                    isMouseUp = false;
                    // Start and end are the same point, so the first drag frame moves nothing.
                    startPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                    endPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                }
            }
        }
        else if (Input.GetButtonUp("Fire1"))
        {
            moving = false;
            // isMouseUp stays true until the next press on an item, so snapping runs every frame
            // after release.
            isMouseUp = true;
            movingVariable = Vector2.zero;
        }

        if (scrollable)
        {
            if (moving)
            {
                endPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                // Both points are converted to world space so the target follows the pointer in
                // world units; resetting startPoint below makes each frame's move incremental.
                movingVariable = worldPoint(endPoint) - worldPoint(startPoint);

                if (vertical)
                {
                    scrollTarget.transform.Translate(0, movingVariable.y, 0);
                }
                if (horizontal)
                {
                    scrollTarget.transform.Translate(movingVariable.x, 0, 0);
                }

                startPoint = endPoint;
            }
            else if (isMouseUp)
            {
                if (vertical)
                {
                    if (scrollTarget.transform.position.y > maxY)
                    {
                        landingY = maxY;
                    }
                    else if (scrollTarget.transform.position.y < minY)
                    {
                        landingY = minY;
                    }
                    else
                    {
                        // Checks the pages + 1 stops at minY - i * delta.y; with delta.y = -2, y =
                        // minY + 2.6 falls in (minY + 1, minY + 3) for i = 1 and lands on minY +
                        // 2. A position exactly on a band edge keeps the previous landingY.
                        for (int i = 0; i <= pages; i++)
                        {
                            if (scrollTarget.transform.position.y < minY - i * delta.y - delta.y / 2 && scrollTarget.transform.position.y > minY - i * delta.y + delta.y / 2)
                            {
                                landingY = minY - i * delta.y;
                            }
                        }
                    }

                    // Moves a fixed fraction of the remaining gap each frame: with deltaTime 1/60
                    // and slideSpeed 1 the factor is 0.2, so 20% of the gap closes per frame.
                    movingVariable.y = (landingY - scrollTarget.transform.position.y) * Time.deltaTime * 12 * slideSpeed;

                    if (Mathf.Abs(movingVariable.y) > 0.001f)
                    {
                        scrollTarget.transform.Translate(0, movingVariable.y, 0);
                    }
                    else
                    {
                        movingVariable.y = 0;
                        // Once the step falls to 0.001 or less the target is placed exactly on
                        // landingY so the easing ends.
                        scrollTarget.transform.position = new Vector3(scrollTarget.transform.position.x, landingY, scrollTarget.transform.position.z);
                    }
                }
                if (horizontal)
                {
                    if (scrollTarget.transform.position.x < minX)
                    {
                        landingX = minX;
                    }
                    else if (scrollTarget.transform.position.x > maxX)
                    {
                        landingX = maxX;
                    }
                    else
                    {
                        // Mirrors the vertical stops as maxX - i * delta.x; with delta.x = 2, x =
                        // maxX - 3.7 lies in (maxX - 5, maxX - 3) for i = 2 and lands on maxX - 4.
                        for (int i = 0; i <= pages; i++)
                        { //해당 좌표 범위에 있으면 가장 가까운 페이지 위치(landingX)에 안착할 수 있도록 한다.
                            if (scrollTarget.transform.position.x > maxX - i * delta.x - delta.x / 2 && scrollTarget.transform.position.x < maxX - i * delta.x + delta.x / 2)
                            {
                                landingX = maxX - i * delta.x;
                            }
                        }
                    }

                    movingVariable.x = (landingX - scrollTarget.transform.position.x) * Time.deltaTime * 12 * slideSpeed;

                    if (Mathf.Abs(movingVariable.x) > 0.001f)
                    {
                        scrollTarget.transform.Translate(movingVariable.x, 0, 0);
                    }
                    else
                    {
                        movingVariable.x = 0;
                        scrollTarget.transform.position = new Vector3(landingX, scrollTarget.transform.position.y, scrollTarget.transform.position.z);
                    }
                }
            }
        }
    }

    public void nextDisplay()
    {
        // Only two displays exist, so the index stops at 1 and the list is rebuilt only when it
        // changes.
        if (currentDisplay < 1)
        {
            currentDisplay += 1;
            GenerateObjects();
        }
    }

    public void backDisplay()
    {
        if (currentDisplay > 0)
        {
            currentDisplay -= 1;
            GenerateObjects();
        }
    }

    void GenerateObjects()
    {
        //현재 오브젝트 담겨있는 리스트의 내용을 초기화해준다.
        for (int i = 0; i < currentObjects.Count; i++)
        {
            DestroyObject(currentObjects[i]);
        }
        currentObjects.Clear();
        // Reset before spawning so the bounds below are measured from the starting position, not
        // wherever the last scroll left off.
        scrollTarget.transform.position = originPosition;

        switch (currentDisplay)
        {
            case 0:
                for (int i = 0; i < skillList.Count; i++)
                {
                    GameObject obj = Instantiate(itemObjects[currentDisplay]) as GameObject;
                    obj.transform.parent = this.gameObject.transform;
                    obj.transform.localPosition = origin + delta * i; 
                    SkillItemScript script = obj.GetComponent<SkillItemScript>();
                    script.item = skillList[i];
                    currentObjects.Add(obj);
                }
                break;

            case 1:
                for (int i = 0; i < itemList.Count; i++)
                {
                    GameObject obj = Instantiate(itemObjects[currentDisplay], origin + delta * i, Quaternion.identity) as GameObject;
                    obj.transform.parent = this.gameObject.transform;
                    obj.transform.localPosition = origin + delta * i;
                    RuneItemScript script = obj.GetComponent<RuneItemScript>();
                    script.sprites = itemList[i];
                    currentObjects.Add(obj);
                }
                break;
        }


        totalCount = currentObjects.Count;
        maxX = scrollTarget.transform.position.x;
        minY = scrollTarget.transform.position.y;
        // Number of one-item steps past the first full page: 10 items with 4 per page give 6, so
        // the target has 7 stops and minX = maxX - 6 * delta.x.
        pages = totalCount - objectsInPage;
        minX = maxX - pages * delta.x;
        maxY = minY - pages * delta.y;

        //전체 오브젝트가 보이는 오브젝트의 개수보다 적어 페이지가 1개이면 애초에 스크롤 할 필요가 없음
        //따라서 스크롤 기능 안둠
        if (pages <= 0)
        {
            scrollable = false;
        }
        else
        {
            scrollable = true;
        }
    }

    Vector2 worldPoint(Vector2 vector)
    {
        // The Vector2 gets z = 0 before conversion, and the returned Vector3 is cut back to x and
        // y.
        return Camera.main.ScreenToWorldPoint(vector);
    }
}
