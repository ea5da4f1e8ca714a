/*
 * Pause dialog. Yes restores time scale and closes the dialog. No restores time scale, reports the
 * skills used through GameLoader.ConsumeInStage and loads the Map scene.
 */
using UnityEngine;

/// <summary>
/// 显示是否需要退出关卡， 点击其他地方弹出关卡目标报告。
/// </summary>
public class GameStop_msg : A_BattlefieldMsg {



	public override void Start () {
		base.Start ();

	}

	/// <summary>
	/// 退出按钮
	/// </summary>
	public override void touchYesButton(){
		base.touchYesButton ();
		Time.timeScale = 1f;
		hideMsg ();
		gameObject.SetActive (false);
	}

	/// <summary>
	/// 确定离开按钮
	/// </summary>
	public override void touchNoButton(){
		base.touchNoButton ();
		Time.timeScale = 1f;
		GameLoader.instance.ConsumeInStage (Goal_A_Battlefield.instance.useSkills);
		Application.LoadLevel ("Map");
	}

	public void stopShowMag(){

	}





	
}
