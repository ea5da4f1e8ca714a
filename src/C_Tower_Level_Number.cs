/*
 * Draws an integer as a row of digit sprites; Start shows the saved tower HP level. Setting value
 * rebuilds the row: earlier digit objects are destroyed, then one child per digit is cloned from a
 * temporary SpriteRenderer object, placed right to left from a start x that depends on the
 * alignment mode, and scaled by scaleX and scaleY. Awake stores the component in a static instance
 * field so other code can set the value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Model;

public class C_Tower_Level_Number : MonoBehaviour {

	private int _value;
	public float spacing; // 文字的間距
	public Sprite[] numTexture = new Sprite[10];
	public enum loca{left=0,conter=1,right=2};
	public loca mode;
	private List<SpriteRenderer> valueNumSRs; 
	public float scaleX=1f;
	public float scaleY=1f;
	public static C_Tower_Level_Number instance;
	private List<GameObject> allCopyNumObject = new List<GameObject> ();
	
	
	public int value{
		set {
			_value = value;
			updataValueTexture( _value.ToString() ); 
		}
		get {
			return _value;
		}
	}
	void Awake(){
		instance = this;
	}
	void Start() {
		value = GameLoader.instance.saveData.TowerHPLevel;
	}
	
	public void updataValueTexture( string valueString ) {  
		valueNumSRs = new List<SpriteRenderer>();
		Vector3 valueStartPos ;
		int _valus = 0;  
		
		try{
			// Text that cannot be parsed is drawn as 0.
			_valus = int.Parse(valueString);
		}catch (Exception  ex){
			print ("Exception:" + ex.Message);
			_valus = 0;
		}
		if (mode == loca.conter) {
			// Centered: the start moves right by half the row width; for 2 digits with spacing 0.5
			// it is x + 0.25, so the digits land at x + 0.25 and x - 0.25.
			valueStartPos = new Vector3 (transform.position.x+(valueCount(_valus) - 1)*(spacing/2), transform.position.y , transform.position.z);  
		} else if (mode == loca.left) {
			// Left: the start moves right by (n - 1) * spacing, so the highest digit lands on the
			// transform's x and the row grows to the right.
			valueStartPos = new Vector3 (transform.position.x+(valueCount(_valus) - 1)*spacing, transform.position.y , transform.position.z);  
		}else{
			valueStartPos = transform.position;  
		}
		
		foreach (GameObject lastObject in allCopyNumObject) {
			Destroy (lastObject);
		}
		
		GameObject copyNumObject = new GameObject ();
		copyNumObject.AddComponent<SpriteRenderer> ();
		
		// Index i counts from the units digit, so i = 0 is the rightmost sprite.
		for( int i=0; i<valueCount(_valus); i++ ) {   
			GameObject valueNumCopyObj = (GameObject)Instantiate(copyNumObject, new Vector3( valueStartPos.x - spacing*i, valueStartPos.y, valueStartPos.z ), transform.rotation );  
			SpriteRenderer sR = valueNumCopyObj.GetComponent<SpriteRenderer>();  
			// numTexture is indexed by digit, so it needs a sprite for each of 0 to 9.
			sR.sprite = numTexture[valusNumFromIndex(_valus,i)];  
			valueNumSRs.Add(sR);  
			valueNumCopyObj.transform.parent = this.gameObject.transform;
			valueNumCopyObj.transform.localScale =  new Vector3(scaleX, scaleY, 1);
			allCopyNumObject.Insert (i, valueNumCopyObj);
		}
		Destroy (copyNumObject);
	} 
	
	/// <summary>
	/// Blanks the sprites but keeps the objects; showNum rebuilds the row from the stored value.
	/// </summary>
	public void hideNum() {
		for( int i=0; i<this.valueNumSRs.Count; i++ ) {
			valueNumSRs[i].sprite = null;
		}
	}
	
	public void showNum() {
		updataValueTexture( _value.ToString() );
	}
	
	private int valueCount( int _value ) {
		return _value.ToString().Length;
	}
	
	private int valusNumFromIndex( int _valus, int index ) {  
		float divisor = Mathf.Pow(10, index);
		// For a negative value, C# remainders are negative and map to sprite 0; for example, -7
		// counts two characters and draws two 0 sprites.
		if (((_valus/Convert.ToInt32(divisor))%10) < 0) {
			return 0;
		}
		return (_valus/Convert.ToInt32(divisor))%10;
	}
}
