/*
 * Singleton whose coefficient converts world x distances into distances on the preview bar. Awake
 * sets the instance so PreviewPoint can read it.
 */
using UnityEngine;

public class PreviewBar : MonoBehaviour {

	public static PreviewBar instance;
	//我方与敌方塔的位置
	public Transform tower_we, tower_en;
	//我方与敌方塔的_预览_位置
	public Transform tIcon_we, tIcon_en; 

	//塔之间的位置差
	public float changeTowerIconDic;
	[HideInInspector]
	public float coefficient;
	public float bgDis;


	void Awake(){
		instance = this;
	}

	void Start () {
		int mapLength = GameLoader.instance.currentStage.stageData.sceneLength;
		bgDis = GameObject.Find ("BgController").GetComponent<BgController> ().bgDis;
		// The tower_we terms cancel, leaving (mapLength - 1) * bgDis - bgDis / 2; for example,
		// length 5 and bgDis 20 give 70.
		float worldSpan = tower_we.position.x + (mapLength - 1) * bgDis - tower_we.position.x - bgDis/2;
		float iconSpan = (tIcon_en.transform.position.x)  - (tIcon_we.transform.position.x) ;
		coefficient = iconSpan / worldSpan;
	}
}
