/*
 * Treasure dialog that shows an amount set through setTeasueNum. Its yes button loads the Map
 * scene when no goals were reached; otherwise it hands the reached goals to Goal_msg and hides
 * itself.
 */
using UnityEngine;
using LitJson;

public class GiveTreasue_msg : A_BattlefieldMsg {
	/// <summary>
	/// 发放宝藏动画
	/// </summary>
	public TextMesh treasueNum;

	public Goal_msg goalMsg;




	public override void Start () {
		base.Start ();
	}

	public void setTeasueNum(int value){
		treasueNum.text = value.ToString ();
	}

	/// <summary>
	/// 退出按钮
	/// </summary>
	public override void touchYesButton(){
		base.touchYesButton ();

		if (Goal_A_Battlefield.instance.reachGoals.Count == 0) {
			Time.timeScale = 1f;
			Application.LoadLevel ("Map");
		}else{
			goalMsg.gameObject.SetActive(true);
			goalMsg.setGoalList (Goal_A_Battlefield.instance.reachGoals);
			goalMsg.showMsg ();
			gameObject.SetActive(false);
		}

	}


}
