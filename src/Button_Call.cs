using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Calls one soldier of the team into the battle, one button each by index: the party's soldiers
/// first, then the chosen friend's team. A tap pays the soldier's energy cost and brings it out at
/// "we_tower"; the next call waits the soldier's callCD.
/// </summary>
public class Button_Call : MonoBehaviour {
	public int index;
	public EnergyController energyCon;

	private Soldier soldier;
	private bool isCanCall = true;

	void Start () {
		List<Soldier> team = new List<Soldier> (GameLoader.instance.saveData.GetParty ());
		FriendsListForm friend = GameLoader.instance.currentStage.selectedFriend;
		if (friend != null && friend.haveTeam) {
			team.AddRange (friend.F_Party);
		}
		team.RemoveAll (s => s == null);
		// Buttons past the team are not shown.
		if (index >= team.Count) {
			gameObject.SetActive (false);
			return;
		}
		soldier = team[index];
	}

	public void buttonEven(){
		if (isCanCall && !Goal_A_Battlefield.instance.isGameStop && energyCon.num.value >= soldier.Cost) {
			isCanCall = false;
			energyCon.num.value -= soldier.Cost;
			GameObject robot = (GameObject)Instantiate (A_Resources.instance.weRobots[soldier.SoldierType - 1], GameObject.Find ("we_tower").transform.position, Quaternion.identity);
			robot.GetComponent<We_RobotController> ().setRobot (soldier);
			Goal_A_Battlefield.instance.weRobotCall++;
			Invoke ("callCD", soldier.SummonCD);
		}
	}

	void callCD(){
		isCanCall = true;
	}
}
