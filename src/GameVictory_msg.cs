using UnityEngine;

/// <summary>
/// Victory: shows the coins won; its button hands out the treasures picked up, then the goal
/// report or the map.
/// </summary>
public class GameVictory_msg : A_BattlefieldMsg {

	public TextMesh coinB;
	public TextMesh coinT;
	public GiveTreasue_msg giveTreasueMsg;

	public void setCoin(int _coinB, int _coinT){
		coinB.text = _coinB.ToString ();
		coinT.text = _coinT.ToString ();
	}

	/// <summary>
	/// 退出按钮
	/// </summary>
	public override void touchYesButton(){
		base.touchYesButton ();
		Goal_A_Battlefield goal = Goal_A_Battlefield.instance;
		// A rune and a reel are one treasure each; with none, the treasure dialog only passes on
		// to the goals or the map.
		int treasue = (goal.pickRune != 0 ? 1 : 0) + (goal.pickReel != 0 ? 1 : 0);
		if (treasue == 0) {
			giveTreasueMsg.touchYesButton ();
		} else {
			giveTreasueMsg.gameObject.SetActive (true);
			giveTreasueMsg.setTeasueNum (treasue);
			giveTreasueMsg.showMsg ();
		}
		gameObject.SetActive (false);
	}
}
