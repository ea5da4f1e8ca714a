using UnityEngine;

/// <summary>
/// The battle's dialogs: showMsg pauses the battle and lays the dim MsgPanel under the dialog,
/// hideMsg takes it away and goes on; the dialog's buttons call touchYesButton and touchNoButton.
/// </summary>
public class A_BattlefieldMsg : MonoBehaviour {

	public virtual void Start () {
	}

	public void showMsg(){
		Goal_A_Battlefield.instance.isGameStop = true;
		GameObject.Find ("MsgPanel").transform.localScale = new Vector3 (1,1,1);
		Time.timeScale = 0f;
	}

	protected void hideMsg(){
		Goal_A_Battlefield.instance.isGameStop = false;
		GameObject.Find ("MsgPanel").transform.localScale = new Vector3 (0,0,0);
		Time.timeScale = 1f;
	}

	public virtual void touchYesButton(){
	}

	public virtual void touchNoButton(){
	}
}
