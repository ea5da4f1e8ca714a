/*
 * Drags a map (scrollTarget) with the mouse and snaps it to page positions on release. Start
 * computes page bounds through GenerateObjects, then jumps to the page for the saved stage
 * progress. Each Update starts a drag only when the press hits one of currentObjects, and it moves
 * the target by the world-space mouse delta while dragging. After release it eases the target
 * toward a landing point until the per-frame step is 0.001 or less, then sets the position
 * exactly.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapScrollScript : MonoBehaviour {
    public static MapScrollScript instance { get; private set; }
    public bool testMode;
    private Vector3 originPosition;
    public Vector3 origin;
    public Vector3 delta;
    public GameObject scrollTarget;
    public List<GameObject> currentObjects = new List<GameObject>();
    public string colliderTag;
    public bool horizontal;
    public bool vertical;
    public int objectsInPage;
    public int totalCount;
    public int slideSpeed;
    public float landingX, landingY;
    public Vector2 movingVariable;
    public Vector2 startPoint, endPoint;
    public bool moving;
    public bool isMouseUp;
    public float maxX, maxY, minX, minY;
    public int pages; // 頁數計算
    public bool scrollable;
    public GameObject itemObject;

    void Awake ()
    {
        instance = this;
        // This is an application-wide setting, not one limited to this scene.
        Application.targetFrameRate = 60;
    }

    void Start () {
        scrollable = true;
        originPosition = scrollTarget.transform.position;
        // Must run before the jump below, because it reads the target's current position as maxX
        // and minY.
        GenerateObjects();
        // Integer division puts 20 stages on each page: progress 1–20 gives page 0, 21–40 gives
        // page 1, and higher values fall to default. Progress 0 also gives page 0, since (0-1)/20
        // truncates to 0.
        var page = ( GameLoader.instance.saveData.StageProgress - 1 ) / 20;
        switch ( page )
        {
            case 0 :
                // Each page is 12.8 units further left, and z stays at 120.
                scrollTarget.transform.position = new Vector3( 0.0f, 0.0f, 120.0f );
                break;
            case 1 :
                scrollTarget.transform.position = new Vector3( -12.8f, 0.0f, 120.0f );
                break;
            default :
                scrollTarget.transform.position = new Vector3( -25.6f, 0.0f, 120.0f );
                break;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (testMode)
        {
            // In test mode every object is laid out again each frame in a line from origin. For
            // example, index 2 sits at origin + 2 * delta.
            for (int i = 0; i < currentObjects.Count; i++)
            {
                currentObjects[i].transform.localPosition = origin + delta * i;
            }
        }

        if (Input.GetButtonDown("Fire1"))
        {
            Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A zero-direction raycast reports the collider under the point. On a miss
            // hit.transform is null, so no item matches and no drag starts.
            RaycastHit2D hit = Physics2D.Raycast(mousePosition, Vector2.zero);
            foreach (var item in currentObjects)
            {
                if (hit.transform == item.transform)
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
            // Release ends the drag and arms the snapping branch below. isMouseUp stays true until
            // the next drag starts.
            moving = false;
            isMouseUp = true;
            movingVariable = Vector2.zero;
        }

        if (scrollable)
        {
            if (moving)
            {                
                endPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                // Converting both points to world space makes the map follow the pointer
                // one-to-one.
                movingVariable = worldPoint(endPoint) - worldPoint(startPoint);
                if (vertical)
                {
                    // The vertical drag has no bounds here. The release branch brings the target
                    // back inside minY..maxY.
                    scrollTarget.transform.Translate(0, movingVariable.y, 0);
                }
                if (horizontal)
                {
                    // A horizontal step that would reach or pass minX or maxX is dropped for that
                    // frame rather than clipped, so the map can stop short of the edge.
                    if (scrollTarget.transform.position.x + movingVariable.x > minX && scrollTarget.transform.position.x + movingVariable.x < maxX)
                        scrollTarget.transform.Translate(movingVariable.x, 0, 0);
                }
                // Moving the start point makes the next frame's movement incremental.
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
                        // The map lands on a page only when it is within half a page of it. With
                        // delta.y -10 and minY 0, page 1 covers 5 to 15.
                        for (int i = 0; i < pages; i++)
                        {
                            if((scrollTarget.transform.position.y < minY - (i*delta.y) - (delta.y/2)) && (scrollTarget.transform.position.y > minY - (i*delta.y) + (delta.y/2)))
                            {
                                landingY = minY - (i * delta.y);
                            }
                        }
                    }

                    // Moves a fraction of the remaining distance each frame. At 60 fps with
                    // slideSpeed 1 the fraction is 12/60 = 0.2, so a 10-unit gap gives a 2-unit
                    // step.
                    movingVariable.y = (landingY - scrollTarget.transform.position.y) * Time.deltaTime * 12 * slideSpeed;
                    // A position exactly on a half-page boundary matches no page, so landingY
                    // keeps its previous value.
                    if (Mathf.Abs(movingVariable.y) > 0.001f)
                        scrollTarget.transform.Translate(0, movingVariable.y, 0);
                    else
                    {
                        movingVariable.y = 0;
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
                        for (int i = 0; i < pages; i++)
                        {
                            // Horizontal pages run leftward from maxX. With delta.x 12.8 and maxX
                            // 0, page 1 lands at -12.8 and catches positions between -19.2 and
                            // -6.4.
                            if ((scrollTarget.transform.position.x > maxX - (i * delta.x) - (delta.x / 2)) && (scrollTarget.transform.position.x < maxX - (i * delta.x) + (delta.x / 2)))
                            {
                                landingX = maxX - (i * delta.x);
                            }
                        }
                    }
                    // Uses the same easing as the vertical axis, toward landingX.
                    movingVariable.x = (landingX - scrollTarget.transform.position.x) * Time.deltaTime * 12 * slideSpeed;
                    if (Mathf.Abs(movingVariable.x) > 0.001f)
                        scrollTarget.transform.Translate(movingVariable.x, 0, 0);
                    else
                    {
                        movingVariable.x = 0;
                        scrollTarget.transform.position = new Vector3(landingX, scrollTarget.transform.position.y, scrollTarget.transform.position.z);
                    }
                }
            }
        }
    }

    private void GenerateObjects()
    {
        // Only active objects tagged stage are found, and they are appended to any existing
        // entries.
        currentObjects.AddRange(GameObject.FindGameObjectsWithTag("stage"));
        maxX = scrollTarget.transform.position.x;
        minY = scrollTarget.transform.position.y;
        // pages counts scroll positions. With totalCount 30 and objectsInPage 10 it is 21, so minX
        // is 20 delta steps left of maxX.
        pages = totalCount - objectsInPage + 1;
        minX = maxX - (pages - 1) * delta.x;
        maxY = minY - (pages - 1) * delta.y;

        // With fewer objects than a page holds, pages is 0 or less and scrolling turns off. When
        // pages is 1, scrolling stays on with minX equal to maxX.
        if (pages <= 0)
            scrollable = false;
        else
            scrollable = true;
    }

    private Vector2 worldPoint(Vector2 vector)
    {
        // The Vector3 result is implicitly converted to Vector2, which drops z.
        return Camera.main.ScreenToWorldPoint(vector);
    }
}
