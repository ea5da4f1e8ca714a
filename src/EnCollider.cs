using UnityEngine;

/// <summary>
/// Links an enemy collider back to its robot controller.
/// </summary>
public class EnCollider : MonoBehaviour {
    public En_RobotController robotCon;

	// Use this for initialization
	void Start () {
	
	}
	
}
