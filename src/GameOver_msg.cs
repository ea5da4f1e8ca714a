/*
 * Game-over dialog. Its yes button either restores normal time scale and loads the Map scene when
 * no goals were reached, or passes the reached goals to Goal_msg and hides itself.
 */
using UnityEngine;

/// <summary>
/// 显示是否需要退出关卡， 点击其他地方弹出关卡目标报告。
/// </summary>
public class GameOver_msg : A_BattlefieldMsg {
	
	public Goal_msg goalMsg;
	

	public override void Start () {
		base.Start ();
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
