using UnityEngine;

/// <summary>
/// Links an allied collider back to its robot controller.
/// </summary>
public class WeCollider : MonoBehaviour {
    public We_RobotController robotCon;

	// Use this for initialization
	void Start () {

	}

}
