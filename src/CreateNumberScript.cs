/*
 * Draws an integer as a row of digit sprites, one child GameObject per digit, placed relative to
 * this object. Each rebuild destroys the previous children before creating new ones, so objs
 * tracks what is currently shown. Rebuilds happen once at Start, on every setNumber call, and
 * every frame while testMode is on.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateNumberScript : MonoBehaviour {

    public Sprite[] numbers = new Sprite[10];
    public int number;
    public bool testMode;
    public enum Alignment{Left, Center, Right};
    public Alignment alignment;
    public Vector3 interval;
    public Vector3 origin;
    List<GameObject> objs;

	// Use this for initialization
	void Awake () {
        // Created in Awake so the list exists before Start or an early setNumber call tries to
        // clear it.
        objs = new List<GameObject>();
	}

    void Start()
    {
        CreateObjs();
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (testMode)
        {
            CreateObjs();
        }
	}

    void CreateObjs() 
    {
        foreach (GameObject obj in objs)
        {
            Destroy(obj);
        }
        objs.Clear();
        
        string num = number.ToString();
        char[] nums = num.ToCharArray();
        // With interval (1,0,0) and number 123, Left places digits at x 0.5, 1.5, 2.5; Center
        // gives origin -1.5 + 0.5 = -1, so -1, 0, 1; Right gives origin -3 + 0.5 = -2.5, so -2.5,
        // -1.5, -0.5.
        switch(alignment)
        {
            case Alignment.Left:
                {
                    origin = Vector3.zero + interval * 0.5f;
                    break;
                }
            case Alignment.Center:
                {
                    origin = Vector3.zero + interval * -0.5f * nums.Length + interval * 0.5f;
                    break;
                }
            case Alignment.Right:
                {
                    origin = Vector3.zero + interval * -1f * nums.Length + interval * 0.5f;
                    break;
                }
        }

        for (int i = 0; i < nums.Length; i++)
        {
            //產生完改相對位置
            GameObject newObj = new GameObject();
            SpriteRenderer spriteRender = newObj.AddComponent<SpriteRenderer>();
            // Each character's digit value picks its sprite, so the numbers array needs all ten
            // entries set.
            spriteRender.sprite = numbers[int.Parse(nums[i].ToString())];
            newObj.transform.parent = gameObject.transform;
            newObj.transform.localPosition = origin + interval * i;
            objs.Add(newObj);
        }
        
        
    }

    /// <summary>
    /// 外部用這個設定
    /// </summary>
    /// <param name="n">設定要輸出的數字</param>
    public void setNumber(int n)
    {
        number = n;
        CreateObjs();
    }
}
