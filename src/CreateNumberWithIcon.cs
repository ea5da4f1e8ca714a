/*
 * Draws an icon sprite followed by a row of digit sprites, all as child GameObjects under this
 * object. Every rebuild destroys the previous children and recreates the icon and the digits,
 * applying the current alpha to each sprite's color. Rebuilds happen at Start, on setNumber or
 * setAlpha, and every frame while testMode is on.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateNumberWithIcon : MonoBehaviour
{

    public Sprite icon;
    public Sprite[] numbers = new Sprite[10];
    public int number;
    public bool testMode;
    public enum Alignment { Left, Center, Right };
    public Alignment alignment;
    public Vector3 iconInterval;
    public Vector3 interval;
    public Vector3 origin;
    List<GameObject> objs;

    // Use this for initialization
    void Awake()
    {
        objs = new List<GameObject>();
    }

    void Start()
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

    void CreateObjs()
    {
        foreach (GameObject obj in objs)
        {
            Destroy(obj);
        }
        objs.Clear();

        string num = number.ToString();
        char[] nums = num.ToCharArray();
        // The icon takes half an iconInterval before the digit offset. With iconInterval and
        // interval both (1,0,0) and number 42 under Center, origin is -0.5 - 1 + 0.5 = -1, so the
        // icon sits at -1 and the digits at 0 and 1.
        switch (alignment)
        {
            case Alignment.Left:
                {
                    origin = Vector3.zero - iconInterval * 0.5f + interval * 0.5f;
                    break;
                }
            case Alignment.Center:
                {
                    origin = Vector3.zero - iconInterval * 0.5f + interval * -0.5f * nums.Length + interval * 0.5f;
                    break;
                }
            case Alignment.Right:
                {
                    origin = Vector3.zero - iconInterval * 0.5f + interval * -1f * nums.Length + interval * 0.5f;
                    break;
                }
        }

        //產生ICON
        GameObject iconObj = new GameObject();
        SpriteRenderer iconSpriteRender = iconObj.AddComponent<SpriteRenderer>();
        iconSpriteRender.sprite = icon;
        // Only alpha is replaced; the renderer's default RGB is kept.
        iconSpriteRender.color = new Color(iconSpriteRender.color.r, iconSpriteRender.color.g, iconSpriteRender.color.b, alpha);
        iconObj.transform.parent = gameObject.transform;
        iconObj.transform.localPosition = origin;
        objs.Add(iconObj);

        for (int i = 0; i < nums.Length; i++)
        {
            //產生數字然後設定相對位置
            GameObject newObj = new GameObject();
            SpriteRenderer spriteRender = newObj.AddComponent<SpriteRenderer>();
            spriteRender.sprite = numbers[int.Parse(nums[i].ToString())];
            spriteRender.color = new Color(spriteRender.color.r, spriteRender.color.g, spriteRender.color.b, alpha);
            newObj.transform.parent = gameObject.transform;
            // Digits start one iconInterval past the icon so the icon keeps its own slot.
            newObj.transform.localPosition = origin + iconInterval + interval * i;
            objs.Add(newObj);
        }
    }
    /// <summary>
    /// Defaults to fully opaque; kept across rebuilds and reapplied to every new sprite.
    /// </summary>
    float alpha = 1f;
    public void setAlpha(float alpha) 
    {
        this.alpha = alpha;
        CreateObjs();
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
