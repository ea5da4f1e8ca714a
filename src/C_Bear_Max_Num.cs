/*
 * Draws an integer as a row of digit sprites, one child GameObject per digit, laid out right to
 * left from a start point chosen by the alignment mode. On Start it shows the saved
 * EnergyMaxLevel. The static instance lets C_Buy_Bear redraw it after an upgrade. Setting value
 * stores the number and rebuilds the digits; hideNum blanks the current sprites, and showNum
 * rebuilds them from the stored value.
 */
using UnityEngine;
using System.Collections.Generic;

public class C_Bear_Max_Num : MonoBehaviour {

    public enum loca{left, conter, right}

    /// <summary>
    /// Indexed by digit value, so slot 0 must hold the sprite for 0 and slot 9 the sprite for 9.
    /// </summary>
    public Sprite[] numTexture = new Sprite[10];
    private int _value;

    public float spacing;
    public loca mode;

    public float scaleX = 1, scaleY = 1;

    private List<SpriteRenderer> valueNumSRs;
    public static C_Bear_Max_Num instance;

    /// <summary>
    /// Every digit object created by redraws, kept so the next redraw can destroy them before
    /// drawing new ones.
    /// </summary>
    private List<GameObject> allCopyNumObject = new List<GameObject>();

    public int value
    {
        set {_value = value; updataValueTexture(_value + ""); }
        get { return _value; }
    }

    void Awake()
    {
        // Each instance that wakes replaces the static reference, so callers reach the most
        // recently awoken one.
        instance = this;
    }
    void Start () {
        value = GameLoader.instance.saveData.EnergyMaxLevel;
    }

    /// <summary>
    /// Text that fails to parse falls back to 0, which draws a single zero digit.
    /// </summary>
    public void updataValueTexture(string valueString)
    {
        this.valueNumSRs = new List<SpriteRenderer>();
        Vector3 sPosition;
        int vI;

        try
        {
            vI = int.Parse(valueString);
        }
        catch (System.Exception e)
        {
            print("Exception:" + e.Message);
            vI = 0;
        }

        // conter centres the row. With 3 digits and spacing 1 the start is x + 2 * 0.5 = x + 1, so
        // the digits fall at x+1, x and x-1.
        if (this.mode == loca.conter)
        {
            sPosition = new Vector3(this.transform.position.x + (valueCount(vI) - 1) * (spacing / 2),
                this.transform.position.y, this.transform.position.z);
        }
        else if (this.mode == loca.left)
        {
            // left places the most significant digit on the transform. With 3 digits and spacing 1
            // the start is x + 2, and the digits land at x+2, x+1 and x.
            sPosition = new Vector3(this.transform.position.x + (valueCount(vI) - 1) * spacing, this.transform.position.y, this.transform.position.z);
        }
        else
        {
            sPosition = this.transform.position;
        }

        //delete all old
        foreach (GameObject oldNumObj in this.allCopyNumObject)
        {
            Destroy(oldNumObj);
        }

        // A throwaway template with a SpriteRenderer is cloned once per digit and destroyed after
        // the loop.
        GameObject firstNumObject = new GameObject();
        firstNumObject.AddComponent<SpriteRenderer>();
        // i counts up from the ones place, so each later, more significant digit sits one spacing
        // further left.
        for (int i = 0; i < valueCount(vI); i++)
        {
            GameObject numObject = (GameObject)Instantiate(firstNumObject,
                new Vector3(sPosition.x - spacing * i, sPosition.y, sPosition.z), transform.rotation);

            SpriteRenderer sr = numObject.GetComponent<SpriteRenderer>();
            sr.sprite = numTexture[valusNumFromIndex(vI, i)];
            this.valueNumSRs.Add(sr);
            numObject.transform.parent = base.gameObject.transform;

            numObject.transform.localScale = new Vector3(scaleX, scaleY, 1);
            this.allCopyNumObject.Insert(i, numObject);
        }
        Destroy(firstNumObject);
    }

    /// <summary>
    /// Only the sprites are cleared and the objects stay in place; showNum redraws them from
    /// _value.
    /// </summary>
    public void hideNum()
    {
        for (int i = 0; i < this.valueNumSRs.Count; i++)
        {
            this.valueNumSRs[i].sprite = null;
        }
    }

    public void showNum()
    {
        updataValueTexture(_value+""); 
    }

    private int valueCount(int _value)
    {
        return _value.ToString().Length;
    }
    /// <summary>
    /// Returns the digit at position index counting from the ones place. For 347 and index 1: 347 /
    /// 10 = 34, then 34 % 10 = 4. A negative remainder, which a negative number yields, maps to
    /// digit 0.
    /// </summary>
    private int valusNumFromIndex(int _valus, int index)
    {
        float divisor = Mathf.Pow(10, index);
        if (_valus / System.Convert.ToInt32(divisor) % 10 < 0)
        {
            return 0;
        }
        return _valus / System.Convert.ToInt32(divisor) % 10;
    }
}
