using UnityEngine;

public class GoalAlertScript : MonoBehaviour {
    public TextMesh text;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Replaces the whole text of the goal message.
    /// </summary>
    public void setText(string txt)
    {
        text.text = txt;
    }
}
