/*
 * Draws an integer as a row of digit sprites under this object. Setting value rebuilds the row:
 * the previous digit objects are destroyed, then one SpriteRenderer object is cloned per digit,
 * least significant first, each one spacing unit further left. mode sets the start point so that
 * the row is left, centre or right aligned, and numTexture maps the digits 0 to 9 to sprites.
 */
using UnityEngine;
using System.Collections.Generic;

public class IntForImage : MonoBehaviour {

	public enum loca{
		left,
		conter,
		right,
	}

	public Sprite[] numTexture = new Sprite[10];
	public float scaleX = 1;
	public float scaleY = 1;
	public float spacing;
	public loca mode = loca.left;
	
	int _value;
	List<GameObject> allCopyNumObject = new List<GameObject>();
	List<SpriteRenderer> valueNumSRs;
	
	public int value{
		get{return _value;}
		set{_value = value; updataValueTexture(_value.ToString());}
	}

	void Awake () {
	
	}
	
	// Use this for initialization
	void Start () {
		value =_value;
	}

	public void updataValueTexture(string valueString){
		
		valueNumSRs = new List<SpriteRenderer>();
		
		
		
		Vector3 startPos ;
		
		int _valueint ;
		try{
			_valueint = int.Parse(valueString);
		}catch(System.Exception e ){
			print("Exception:" + e.Message);
			_valueint = 0;
		}
		
		if(mode == loca.conter){
			// Value 123 with spacing 1: left mode starts at x+2, so 3, 2 and 1 land at x+2, x+1
			// and x and the row begins at x; centre starts at x+1 (x+1, x, x-1); right starts at
			// x, so the row ends there.
			startPos = new Vector3(transform.position.x + ( valueCount(_valueint) -1 ) *( spacing/2)  ,transform.position.y  ,transform.position.z  );
		}else if(mode == loca.left){
			startPos = new Vector3(transform.position.x + ( valueCount(_valueint) -1 ) * spacing  ,transform.position.y  ,transform.position.z  );
		}else{
			startPos = transform.position;
		}
		
		
		foreach (GameObject Num in allCopyNumObject) {
			Destroy (Num); 
		}
		
		GameObject copyNum = new GameObject ();
		copyNum.AddComponent<SpriteRenderer>();
		for (int num = 0; num < valueCount(_valueint); num++) {
			GameObject board = (GameObject)Instantiate (copyNum, new Vector3 (startPos.x- spacing*num, startPos.y, startPos.z), transform.rotation);
			SpriteRenderer boardSt = board.GetComponent <SpriteRenderer>();
			boardSt.sprite = numTexture[valusNumFromIndex(_valueint,num)];
			valueNumSRs.Insert(num,boardSt);
			board.transform.parent = gameObject.transform;
			board.transform.localScale = new Vector3 (scaleX, scaleY, 1);
			allCopyNumObject.Insert(num,board);
		}
		Destroy (copyNum);
	}
	
	
	
	/// <summary>
	/// Clears the sprites but keeps the digit objects; valueNumSRs exists only after the first
	/// rebuild, and showNum redraws.
	/// </summary>
	public void hideNum(){
		for(int i=0;i< valueNumSRs.Count ;i++){
			valueNumSRs[i].sprite = null;
		}
	}
	
	public void showNum(){
		updataValueTexture(_value.ToString());
	}
	
	int valueCount(int _value){
		return _value.ToString().Length;
	}
	
	
	/// <summary>
	/// Returns the digit at position index counted from the right: for 123 and index 1, 123 / 10 =
	/// 12 and 12 % 10 = 2; a negative remainder maps to 0.
	/// </summary>
	int valusNumFromIndex (int _valus,int index){
		
		float valuesNum = Mathf.Pow(10.0f,index);
		
		if(((_valus /(System.Convert.ToInt32(valuesNum)))%10)<0){
			return 0;
		}
		return ((_valus /(System.Convert.ToInt32(valuesNum)))%10);
	}
}
