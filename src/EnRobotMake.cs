using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sends the stage's enemies from where it stands: after the opening pan, each EnemyCall of the
/// stage in turn once its dTime has passed, over and over; emergencyCall sends every normal one at
/// once. Calls stop with the battle's result.
/// </summary>
public class EnRobotMake : MonoBehaviour {
	private List<EnemyCall> calls;

	void Start () {
		calls = new List<EnemyCall> ();
		foreach (string code in GameLoader.instance.currentStage.stageData.enemyCall) {
			calls.Add (new EnemyCall (code));
		}
		// The same start as the energy and the timer: half a second per map page plus one.
		int mapLength = GameLoader.instance.currentStage.stageData.sceneLength;
		StartCoroutine (callRobots (mapLength * 0.5f + 1));
	}

	IEnumerator callRobots (float startTime) {
		yield return new WaitForSeconds (startTime);
		for (int i = 0; ; i = (i + 1) % calls.Count) {
			yield return new WaitForSeconds (calls[i].dTime);
			makeRobot (calls[i]);
		}
	}

	public void emergencyCall () {
		foreach (EnemyCall call in calls) {
			if (!call.isBoss) {
				makeRobot (call);
			}
		}
	}

	void makeRobot (EnemyCall call) {
		if (Goal_A_Battlefield.instance.isGameStop) {
			return;
		}
		GameObject[] robots = call.isBoss ? A_Resources.instance.bossRobots : A_Resources.instance.enRobots;
		GameObject robot = (GameObject)Instantiate (robots[call.typeSN - 1], transform.position, Quaternion.identity);
		robot.GetComponent<En_RobotController> ().setRobot (Generator.GenerateEnemyValue (call.isBoss, call.typeSN));
		Goal_A_Battlefield.instance.enRobotCall++;
	}
}
