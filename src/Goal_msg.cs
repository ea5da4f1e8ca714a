/*
 * Shows reached goals one at a time, each converted by GameLoader.GetGoalString. After the last
 * goal, the next yes press loads the Map scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class Goal_msg : A_BattlefieldMsg {

	/// <summary>
	/// 显示目标的显示
	/// </summary>
	public TextMesh goalText;
	private List<string> goals;
	/// <summary>
	/// 当前显示到第几个目标
	/// </summary>
	private int msgIndex;


	public override void Start () {
		base.Start ();
	}

	/// <summary>
	/// 退出按钮
	/// </summary>
	public override void touchYesButton(){
		base.touchYesButton ();
		// With two goals, setGoalList shows goal 0, the first press shows goal 1 and the second
		// press loads Map.
		if (msgIndex < goals.Count) {
			goalText.text = GameLoader.instance.GetGoalString(goals[msgIndex]);
			msgIndex ++;
		} else {
			Time.timeScale = 1f;
			Application.LoadLevel ("Map");
		}

	}

	/// <summary>
	/// 设置要显示的目标
	/// </summary>
	public void setGoalList(List<string> _goals){
		goals = _goals;
		// Reads the first element at once, and the shown callers call this only when the list has
		// at least one entry.
		goalText.text = GameLoader.instance.GetGoalString(goals[msgIndex]);
		msgIndex ++;
	}
}
