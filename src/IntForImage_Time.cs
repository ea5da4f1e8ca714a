/*
 * Renders an integer as a row of digit sprites, one child SpriteRenderer per digit. Setting value
 * or calling showNum rebuilds every digit object from the stored number, while hideNum only blanks
 * the sprites of the current set. Digits are placed right to left from a start point chosen by
 * mode, with the ones digit first.
 */
using UnityEngine;
using System.Collections.Generic;

public class IntForImage_Time : MonoBehaviour
{

	private int _value;
	public int value {
		get {
			return _value;
		}
		// Every assignment rebuilds the digit objects, so the self-assignment in Start is what
		// draws the initial number.
		set {
			_value = value;

			updataValueTexture (_value+"");
		}

	}

	/// <summary>
	/// Indexed directly by digit value, so entry 0 must hold the sprite for 0 and entry 9 the
	/// sprite for 9.
	/// </summary>
	public Sprite[] numTexture = new Sprite[10]; //图片 
	public float scaleX = 1f;
	public float scaleY = 1f;
	public float spacing; //间隔
	public loca mode;
	private List <SpriteRenderer>	valueNumSRs; //子对象
	private List <GameObject>	allCopyNumObject = new List<GameObject> (); //子对象
	public int lastSeconds;
	
	public enum loca
	{
		left,
		conter,
		right}
	;

	void Awake ()
	{
	}
	void Start ()
	{

		value = _value;
	}

	public void updataValueTexture (string valueString)
	{
		valueNumSRs = new List<SpriteRenderer> ();
		Vector3 currPosition;


		int _newValue;

		try {
			_newValue=int.Parse(valueString);
		} catch (System.Exception e) {


			print("Exception:"+e.Message);
			_newValue=0;

		}
		// currPosition is where the ones digit goes; e.g. 123 with spacing 1 at x 0 puts it at x 2
		// in left mode, x 1 in conter mode and x 0 in right mode.
		if (mode == loca.conter) {
			currPosition = new Vector3 (transform.position.x + ((valueCount (_newValue) - 1) * (spacing / 2)), transform.position.y, transform.position.z); //位置代码
		} else if (mode == loca.left) {
			currPosition = new Vector3 (transform.position.x + ((valueCount (_newValue) - 1) * spacing), transform.position.y, transform.position.z); //位置代码
		} else {
			currPosition = transform.position;
		}


		foreach (GameObject _copy in allCopyNumObject) {
			Destroy(_copy);
		}





		// The template gets a SpriteRenderer so that each Instantiate copy already carries one;
		// the template is destroyed after the loop.
		GameObject _new_Num = new GameObject (); //创建子物体
		_new_Num.AddComponent<SpriteRenderer> ();

		for (int ii = 0; ii < valueCount (_newValue); ii++) { //计算值7位数则为7

			{
			
				
				GameObject _num_object = (GameObject)Instantiate (_new_Num, new Vector3 (currPosition.x - spacing * ii, currPosition.y, currPosition.z), gameObject.transform.rotation);
				SpriteRenderer _s_r=_num_object.GetComponent<SpriteRenderer>();
				_s_r.sprite = numTexture [valusNumFromIndex (_newValue, ii)];
				valueNumSRs.Add (_s_r); //添加对象对象到集合
				_num_object.transform.parent = gameObject.transform;
				_num_object.transform.localScale=new Vector3(scaleX,scaleY,1f);
				allCopyNumObject.Insert(ii,_num_object);
				
			}
			
		}
		Destroy (_new_Num); //删除用作模板的对象
	}

	public void hideNum(){
		for (int ii=0; ii<valueNumSRs.Count; ii++) {
			valueNumSRs [ii].sprite = null;
		}
	}

	public void showNum(){
		updataValueTexture (_value +"");
	}
	
	int valueCount (int _value)
	{ //计算值是几位数
		int _count = 1;
		// Any value below 10 counts as two digits, so 7 is drawn as 07.
		if (_value < 10) {
			_count = 2;
		} else {
			_count = _value.ToString ().Length;
		}
		return _count;
	}
	
	int valusNumFromIndex (int _valus, int index)
	{ //取整如1234/100 为12然后在%10取末位数就可以得到十位数上的数字

		if (_valus < 10) {
			if (index == 1) {
				return 0;
			}
			float divisor = Mathf.Pow (10, index);
			return ((_valus / System.Convert.ToInt32 (divisor)) % 10);
		} else {
			float divisor = Mathf.Pow (10, index);
			int _index_Valus = _valus / System.Convert.ToInt32 (divisor);
			return (_index_Valus % 10);
		}
	}
	


}
