/*
 * Runs a skill picker and a digit display. SkillScrollList hands each row a SkillObject, and each
 * SkillItemScript shows a checked or unchecked sprite for it, prices it by the current stage, and
 * toggles selection through GameLoader.instance.currentStage on a tap that did not drag.
 * CreateUINumberScript draws an integer as a row of UI Image digits and rebuilds them on Start, on
 * setNumber and, in test mode, every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillItemScript : MonoBehaviour
{
    public SkillObject item;
    AudioClip sound_yes;
    AudioClip sound_no;
    public Sprite check;
    public Sprite uncheck;
    bool status = false;
    SpriteRenderer sprite;
    bool clicked = false;
    Vector3 mousePosition;
    int currentCost;
    CreateNumberWithIcon number;
    string lanStr;
    /// <summary>
    /// lanStr is "tw" for any Chinese system language and "en" otherwise; it picks which language's
    /// skill sprites Start loads.
    /// </summary>
    void Awake()
    {
		if(Application.systemLanguage.ToString().StartsWith("Chinese")  )
		lanStr = "tw";
		else
		lanStr = "en";
    }
    // Use this for initialization
    void Start()
    {
        // load resources
        sound_yes = Resources.Load<AudioClip>("sound_but_yes");
        sound_no = Resources.Load<AudioClip>("sound_but_no");
        List<Sprite> list = new List<Sprite>(Resources.LoadAll<Sprite>("E_PrepareBattle/Texture/e_prepare"));
        // Both sprites must exist in the sheet, named e_skill{index}_{lanStr} with an _o suffix
        // for the checked one. FindIndex returns -1 for a missing name, and indexing with that
        // throws.
        check = list[list.FindIndex(find("e_skill" + item.skillIndex +"_"+lanStr+ "_o"))];
        uncheck = list[list.FindIndex(find("e_skill" + item.skillIndex +"_"+lanStr))];
        list.Clear();
        list = null;
        // get status
        status = GameLoader.instance.currentStage.checkSelected(item.skillIndex);
        // load component
        sprite = gameObject.GetComponent<SpriteRenderer>();
        // item must already be set when Start runs, since the sprites, status and cost all read
        // it.
        sprite.sprite = status ? check : uncheck;
        // Cost grows by 20% of the base per stage after the first and is truncated to int. For
        // example, at stage 6 with cost 40: 5 × 0.2 + 1 = 2, giving 80. Stage 1 keeps the base
        // cost.
        currentCost = (int)((((float)GameLoader.instance.currentStage.currentStage - 1) * 0.2f + 1) * item.cost);
        number = GetComponentInChildren<CreateNumberWithIcon>();
        number.number = currentCost;
    }
    /// <summary>
    /// Builds a match-by-exact-name predicate for FindIndex.
    /// </summary>
    System.Predicate<Sprite> find(string name)
    {
        return delegate(Sprite obj)
        {
            return obj.name == name;
        };
    }
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// The press position is stored so OnMouseDrag can cancel the tap.
    /// </summary>
    void OnMouseDown()
    {
        // action
        mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        clicked = true;
    }

    void OnMouseUp()
    {
        if (clicked)
        {
            if (!status)
            {
                // Selecting reserves the cost only when canAddCost returns 0. A return of 1 plays
                // the no sound and shows the shortage prompt, while 2 plays only the no sound;
                // both return early, so the status stays unselected.
                if (GameLoader.instance.currentStage.canAddCost(currentCost) == 0)
                {
                    Background_Sound_Control.instance.PlaySound(this.sound_yes);
                    GameLoader.instance.currentStage.addCost(item.skillIndex, currentCost);
                }
                else if (GameLoader.instance.currentStage.canAddCost(currentCost) == 1)
                {
                    Background_Sound_Control.instance.PlaySound(this.sound_no);
                    GameLoader.instance.CostNotEnough(0);// 費用不足提示
                    return;
                }
                else if (GameLoader.instance.currentStage.canAddCost(currentCost) == 2)
                {
                    Background_Sound_Control.instance.PlaySound(this.sound_no);
                    return;
                }
            }
            else
            {
                Background_Sound_Control.instance.PlaySound(this.sound_yes);
                GameLoader.instance.currentStage.decCost(item.skillIndex, currentCost);
            }
            // Reached after a successful add or after a deselect, which releases the cost; the
            // sprite then follows the new status.
            status = !status;
            sprite.sprite = status ? check : uncheck;
        }
    }

    void OnMouseDrag()
    {
        // Only horizontal movement is measured, since the list scrolls along x.
        float currentMousePointX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
        // Moving more than 0.2 world units along x turns the gesture into a scroll, so the release
        // does nothing.
        if (Mathf.Abs(mousePosition.x - currentMousePointX) > 0.2f)
        {
            clicked = false;
        }
    }
}

public class SkillScrollList : ScrollList
{
    public List<SkillObject> list;
    public override void InitParameters()
    {
        // do nothing
    }

    /// <summary>
    /// Binds the row object to the SkillObject at the same index in list.
    /// </summary>
    public override void SetupForObject(int index, GameObject obj)
    {
        SkillItemScript sis = obj.GetComponent<SkillItemScript>();
        sis.item = list[index];
    }

    public override int GetCount()
    {
        return list.Count;
    }
}

public class CreateUINumberScript : MonoBehaviour
{
    public int number = 0;
    public Sprite[] numbers = new Sprite[10];
    public bool testMode;
    public Alignment alignment = Alignment.Left;
    List<GameObject> objs;
    public Vector3 interval;
    public Vector3 origin;

    public enum Alignment
    {
        Left = 0,
        Center = 1,
        Right = 2,
    }

    void Awake()
    {
        objs = new List<GameObject>();
    }

	// Use this for initialization
	void Start () 
    {
        CreateObjs();
	}

    // Update is called once per frame
    void Update()
    {
        if (testMode)
        {
            CreateObjs();
        }
    }

    /// <summary>
    /// Earlier digit objects are destroyed first, so repeated rebuilds don't stack them.
    /// </summary>
    private void CreateObjs()
    {
        for(int i = 0; i != objs.Count; ++i)
        {
            Destroy(objs[i]);
        }
        objs.Clear();
        string num = number.ToString();
        char[] nums = num.ToCharArray();
        // Alignment sets where the first digit sits relative to this object. With 3 digits and
        // interval (40, 0, 0), Left starts at 20, Center at -40 (digits at -40, 0, 40) and Right
        // at -100, ending at -20.
        switch (this.alignment)
        {
            case Alignment.Left:
                this.origin = Vector3.zero + interval * 0.5f;
                break;
            case Alignment.Center:
                this.origin = Vector3.zero + interval * -0.5f * nums.Length + interval * 0.5f;
                break;
            case Alignment.Right:
                this.origin = Vector3.zero + interval * -1 * nums.Length + interval * 0.5f;
                break;
        }
        for(int i = 0; i != nums.Length; ++i)
        {
            GameObject obj = new GameObject();
            // Each character of number is parsed as a digit to index numbers, so number must be
            // non-negative; a minus sign would reach int.Parse.
            obj.AddComponent<UnityEngine.UI.Image>().sprite = numbers[int.Parse(nums[i] + "")];
            obj.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
            obj.transform.SetParent(this.gameObject.transform);
            obj.transform.localPosition = origin + interval * i;
            obj.transform.localScale = new Vector3(1, 1, 1);
            objs.Add(obj);
        }
    }

    /// <summary>
    /// Setting the number rebuilds the digits at once.
    /// </summary>
    public void setNumber(int n)
    {
        this.number = n;
        this.CreateObjs();
    }
}
