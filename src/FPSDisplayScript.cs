/*
 * Only Awake has code: it publishes this component as the static instance so other scripts can
 * reach its counters and style fields.
 */
using UnityEngine;

public class FPSDisplayScript : MonoBehaviour {

	public static FPSDisplayScript instance;
	
	[HideInInspector]
	public int fps = 0;
	[HideInInspector]
	public int lastFPS = 0 ;
	public int enRobot = 0;
	public int weRobot;
	
	public GUIStyle textStyle;
	
	float timeA;
	
	private GUIStyle style;
	
	void Awake () {
		instance = this;
	}

}
