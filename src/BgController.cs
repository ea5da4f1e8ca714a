/*
 * Builds a stage's scrolling backdrop from the stage number and the local hour. Awake picks one
 * background prefab and three decoration prefabs, then measures the background's width. Start
 * places the enemy tower on the last page and lays out the backgrounds and decorations to the
 * right of this object. Start needs the prefabs and bgDis that Awake sets, so Awake has to run
 * first.
 */
using UnityEngine;

public class BgController : MonoBehaviour
{
	public int bgPage = 0;
	public Transform enTower;
	[HideInInspector]
	public float bgDis;
	public GameObject[] allBgObj = new GameObject[6];
	public GameObject[] allAdornObjs = new GameObject[18];
	GameObject[] adornSpriteObjs = new GameObject[3];
	GameObject bgSpriteObj;
	Vector3 _position, enTowerPosition;
	CurrentStageData currentStage;
	
	void Awake ()
	{
		currentStage = GameLoader.instance.currentStage;
		int stageIndex = currentStage.currentStage;
		int theIndex = getBgIndex(stageIndex);
		
		bgPage = currentStage.stageData.sceneLength;
		
		// Later themes past the last slot reuse the final theme's background for the same time of
		// day instead of indexing out of range.
		if (theIndex >= allBgObj.Length) {
			// With six backgrounds, index 7 (a night slot) becomes 6 - 2 + 1 = 5, and index 8
			// becomes 4.
			theIndex = allBgObj.Length - 2 + theIndex % 2;
		}
		
		bgSpriteObj = allBgObj [theIndex];
		
		for (int i = 0; i < 3; i++) {
			// Decorations come in groups of three per background index, so index 3 takes
			// allAdornObjs[9] to [11].
			adornSpriteObjs [i] = allAdornObjs [i + theIndex * 3];
		}
		
		SpriteRenderer _spriteRender = bgSpriteObj.GetComponent<SpriteRenderer> ();
		// The world-space width of one background is the spacing for every tile and decoration.
		bgDis = _spriteRender.bounds.size.x;
	}
	
	// Use this for initialization
	void Start ()
	{
		_position = transform.position;
		
		// The tower sits at the left edge of the last tile. With 4 pages that is the start x plus
		// 3 * bgDis.
		enTowerPosition = new Vector3 (_position.x + (bgPage - 1) * bgDis, enTower.position.y, enTower.position.z);
		enTower.position = enTowerPosition;
		
		bgInstantiate ();
		adornInstantiate ();
	}
	
	void bgInstantiate ()
	{
		for (int i = 0; i < bgPage; i++) {
			Instantiate (bgSpriteObj, new Vector3 (_position.x + i * bgDis, _position.y, _position.z), Quaternion.identity);
		}
	}
	
	void adornInstantiate ()
	{
		Shuffle<GameObject> (adornSpriteObjs);
		// Two decorations go on each page, one every half width, each shifted by up to a quarter
		// width either way.
		for (int i = 0; i < bgPage * 2; i++) {
			float disRan = Random.Range (-bgDis / 4.0f, bgDis / 4.0f);
			Instantiate (adornSpriteObjs[i % adornSpriteObjs.Length], new Vector3 (_position.x + i * bgDis / 2.0f + disRan, _position.y, _position.z - 5f), Quaternion.identity);
		}
	}
	
	public static void Shuffle<T> (T[] array)
	{
		// This is a Fisher-Yates shuffle in place. The integer Random.Range excludes its maximum,
		// so the swap index falls between i and Length - 1.
		for (int i = 0; i < array.Length; i++) {
			int index = Random.Range (i, array.Length);
			T temp = array [i];
			array [i] = array [index];
			array [index] = temp;
		}
	}
	
	int getBgIndex (int lv)
	{
		int theIndex = 0;
		// Each theme covers 20 stages: stages 1 to 20 give 0 and stages 21 to 40 give 1.
		int themeI = (lv - 1) / 20;
		
		System.DateTime nowTime = new System.DateTime ();
		nowTime = System.DateTime.Now;
		string hourString = nowTime.ToString ("HH");
		int nowHour = int.Parse (hourString);
		
		// Day hours are 6:00 to 17:59 and use the even slot. Stage 25 at 20:00 gives 1 * 2 + 1 =
		// 3.
		if (nowHour >= 6 && nowHour < 18) {
			theIndex = themeI * 2;
		} else {
			theIndex = themeI * 2 + 1;
		}
		
		return theIndex;
	}
}
