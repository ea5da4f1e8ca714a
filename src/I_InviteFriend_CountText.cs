using UnityEngine;

public class I_InviteFriend_CountText : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		TextMesh _textMesh = (TextMesh)this.gameObject.GetComponent(typeof(TextMesh));
		_textMesh.text = I_Data.instance.inviteFriend_Count.ToString();
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
