using UnityEngine;
using System.Collections.Generic;

public abstract class ScrollList : MonoBehaviour
{
    public bool testMode;           //testMode : TRUE -> 아이템의 위치를 값에 따라 변경해줌

    private Vector3 originPosition; //스크롤 대상의 초기 위치
    public Vector3 origin;          //뷰에 자리잡을 옵젝의 첫번째 위치
    public Vector3 delta;

    public GameObject scrollTarget;

    public static ScrollList instance { get; private set; }
    public GameObject itemObject;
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
	
    public abstract void InitParameters();          //scroll 도중에 필요한 파라미터 및 설비들 초기화시 필요
    public abstract void SetupForObject(int index, GameObject obj);    //generation 하는 각 오브젝트마다 부여될 파라미터가 필요할 시 정의
    public abstract int GetCount();

    public List<GameObject> currentObjects = new List<GameObject>();

    void Awake()
    {
        instance = this;
        Application.targetFrameRate = 60;
    }

    // Use this for initialization
    void Start()
    {
        scrollable = true;
        originPosition = scrollTarget.transform.position;
        InitParameters();
        GenerateObjects();
    }

    // Update is called once per frame
    void Update()
    {
        //testMode : TRUE -> 아이템의 위치를 값에 따라 변경해줌
        if(testMode)
        {
            for(int i=0; i<currentObjects.Count; i++)
            {
                currentObjects[i].transform.localPosition = origin + delta * i;
            }
        }
        //마우스나 터치를 했다는 구문
        if (Input.GetButtonDown("Fire1"))
        {
            Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero);

            foreach (GameObject obj in currentObjects)
            {
                if (hit.transform == obj.transform)
                {
                    moving = true;
                    isMouseUp = false;
                    startPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                    endPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                }
            }

        }
        else if (Input.GetButtonUp("Fire1"))
        {
            moving = false;
            isMouseUp = true;
            movingVariable = Vector2.zero;
        }

        if (scrollable)
        {
            if (moving)
            {
                endPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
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
                    {//지정된 좌표 최대치보다 높은 위치에 도달하면 리스트의 마지막 위치(landingY)에 안착.
                        landingY = maxY;
                    }
                    else if (scrollTarget.transform.position.y < minY)
                    {//지정된 좌표 최소치보다 낮은 위치에 도달하면 리스트의 첫번째 위치(landingY)에 안착.
                        landingY = minY;
                    }
                    else
                    {
                        for (int i = 0; i < pages; i++)
                        { //해당 좌표 범위에 있으면 가장 가까운 페이지 위치(landingY)에 안착할 수 있도록 한다.
                            // Snap bands assume delta.y is negative (items stacked downward);
                            // otherwise no band matches and landingY stays at its previous value.
                            if (scrollTarget.transform.position.y < minY - i * delta.y - delta.y / 2 && scrollTarget.transform.position.y > minY - i * delta.y + delta.y / 2)
                            {
                                landingY = minY - i * delta.y;
                            }
                        }
                    }

                    // Each frame covers 12 * slideSpeed * deltaTime of the gap, e.g. 0.2 of it at
                    // 60 fps and slideSpeed 1, so the approach is exponential.
                    movingVariable.y = (landingY - scrollTarget.transform.position.y) * Time.deltaTime * 12 * slideSpeed;

                    if (Mathf.Abs(movingVariable.y) > 0.001f)
                    {
                        scrollTarget.transform.Translate(0, movingVariable.y, 0);
                    }
                    else
                    {
                        movingVariable.y = 0;
                        // Final snap once the step falls under 0.001, so the target rests exactly
                        // on landingY.
                        scrollTarget.transform.position = new Vector3(scrollTarget.transform.position.x, landingY, scrollTarget.transform.position.z);
                    }
                }
                if (horizontal)
                {  //도달한 좌표가 리스트 최좌측 좌표, 최우측 좌표의 범위를 넘어갔을 때
                    if (scrollTarget.transform.position.x < minX)
                    {//지정된 좌표 최소치보다 낮은 위치에 도달하면 리스트의 마지막 위치(landingX)에 안착.
                        landingX = minX;
                    }
                    else if (scrollTarget.transform.position.x > maxX)
                    {//지정된 좌표 최대치보다 높은 위치에 도달하면 리스트의 첫 번째 위치(landingX)에 안착.
                        landingX = maxX;
                    }
                    else
                    {
                        for (int i = 0; i < pages; i++)
                        { //해당 좌표 범위에 있으면 가장 가까운 페이지 위치(landingX)에 안착할 수 있도록 한다.
                            // Page i centres on maxX - i*delta.x with a half-step band each side;
                            // e.g. maxX 0, delta.x 2, x -3.2 snaps to -4.
                            if (scrollTarget.transform.position.x > maxX - i * delta.x - delta.x / 2 && scrollTarget.transform.position.x < maxX - i * delta.x + delta.x / 2)
                            {//각 위치의 안착치를 파악하는 부분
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

    void GenerateObjects()
    {
        //현재 오브젝트 담겨있는 리스트의 내용을 초기화해준다.
        for (int i = 0; i < currentObjects.Count; i++)
        {
            // DestroyObject removes objects only at frame end, so currentObjects is cleared at
            // once to stop them being dragged or repositioned.
            DestroyObject(currentObjects[i]);
        }
        currentObjects.Clear();
        // Reset first: maxX and minY below are read from this position.
        scrollTarget.transform.position = originPosition;

        // GetCount is called each iteration, so it must stay stable while objects are generated.
        for (int i = 0; i < GetCount(); i++)
        {
            GameObject obj = Instantiate(itemObject, origin + delta * i, Quaternion.identity) as GameObject;
            // Reparenting keeps world position; localPosition is reapplied so the card sits at
            // origin + delta*i relative to this object.
            obj.transform.parent = this.gameObject.transform;
            obj.transform.localPosition = origin + delta * i; 
            // Called after placement and before adding, so subclasses see a positioned card.
            SetupForObject(i, obj);
            currentObjects.Add(obj);
        }

        totalCount = currentObjects.Count;
        maxX = scrollTarget.transform.position.x;
        minY = scrollTarget.transform.position.y;
        // Here pages counts page positions, e.g. 7 cards with 3 per page gives 5, and the last
        // lies (5 - 1) steps from the first.
        pages = totalCount - objectsInPage + 1;
        minX = maxX - (pages - 1) * delta.x;
        maxY = minY - (pages - 1) * delta.y;

        //전체 오브젝트가 보이는 오브젝트의 개수보다 적어 페이지가 1개이면 애초에 스크롤 할 필요가 없음
        //따라서 스크롤 기능 안둠
        if (pages <= 1)
        {
            // One page or fewer means everything fits, so drag and snapping are disabled.
            scrollable = false;
        }
        else
        {
            scrollable = true;
        }
    }

    Vector2 worldPoint(Vector2 vector)
    {
        // Uses Camera.main each call, so a camera tagged MainCamera must exist while dragging.
        return Camera.main.ScreenToWorldPoint(vector);
    }

}
