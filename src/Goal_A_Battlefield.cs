/*
 * Runs one battle's outcome and achievement tracking. Start loads three looping music sources and
 * starts a one-second battle timer after a delay based on map length. The first of gameOver or
 * gameVictory to be called stops the timer and music, and the second is ignored. A defeat records
 * goals and shows its message at once. A victory waits 3 seconds, then records goals, credits
 * pickups, advances progress and saves. checkGoal keeps running totals in PlayerPrefs and appends
 * the ids of goals reached to reachGoals.
 */
using UnityEngine;
using System.Collections.Generic;

public class Goal_A_Battlefield : MonoBehaviour
{
	public static Goal_A_Battlefield instance;
	public GameOver_msg gameOver_msg;
	public GameVictory_msg gameVictory_msg;

	[HideInInspector]
	public int pickCoinB, pickCoinT, pickRune, pickReel;
	[HideInInspector]
	public AudioSource bgMus, victoryMus, gameOverMus;
	[HideInInspector]
	public bool isGameStop, isResult;
	/// <summary>
	/// winTowerHP is read only on victory. gameTimer counts the seconds ticked by upDataTime.
	/// </summary>
	int winTowerHP, gameTimer;
	[HideInInspector]
	public List<int> useSkills;
	[HideInInspector]
	public List<string> reachGoals;
	[HideInInspector]
	public int enRobotDead, weRobotDead;
	[HideInInspector]
	public int enRobotCall, weRobotCall;


	//======================================================================

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		reachGoals = new List<string>();
		useSkills = new List<int>();

		int lv = GameLoader.instance.currentStage.currentStage;
		// Every 20th stage (20, 40, …) gets the boss track.
		if (lv%20 == 0) {
			bgMus = setSound ("bgm_boss");
		} else {
			bgMus = setSound ("bgm_battle_1");
		}

		victoryMus = setSound ("bgm_emotion_win");
		gameOverMus = setSound ("bgm_emotion_fail");
		bgMus.Play ();

		int mapLength = GameLoader.instance.currentStage.stageData.sceneLength;

		// With a scene length of 4, the first tick comes after 3 seconds and then every second
		// after that.
		InvokeRepeating ("upDataTime", mapLength*0.5f + 1f, 1);
	}

	void upDataTime()
	{
		gameTimer++;
	}

	public void gameOver ()
	{
		if (!isResult) {
			isGameStop = true;
			isResult = true;
			bgMus.Stop ();
			gameOverMus.Play ();
			// On defeat, in-stage items are consumed right away; on victory this happens in the
			// delayed method instead.
			GameLoader.instance.ConsumeInStage (useSkills);
			gameOver_msg.gameObject.SetActive (true);
			gameOver_msg.showMsg ();

			CancelInvoke ("upDataTime");

			checkGoal (false);
		}
	}

	public void gameVictory ()
	{
		if (!isResult) {
			isGameStop = true;
			isResult = true;
			bgMus.Stop ();
			victoryMus.Play ();
			// The 3-second delay lets the victory music play before the firework and the message.
			Invoke ("waitShowVictory_msg", 3.0f);

			// The tower's HP is captured at the moment of victory for goal14.
			winTowerHP = GameObject.Find("we_tower").GetComponent<TowerController>().HP;

			CancelInvoke ("upDataTime");
		}
	}

	void waitShowVictory_msg ()
	{
		GameObject _firework = A_Resources.instance.firework;
		Instantiate (_firework, _firework.transform.position, Quaternion.identity);

		checkGoal (true);
		GameLoader.instance.ConsumeInStage (useSkills);
		GameLoader.instance.saveData.Coin += pickCoinB;
		GameLoader.instance.saveData.TCoin += pickCoinT;
		if (pickRune != 0) {
			GameLoader.instance.saveData.AddTreasure (new Treasure(1,pickRune));
		}
		if (pickReel != 0) {
			GameLoader.instance.saveData.AddTreasure (new Treasure(2,pickReel));
			GameLoader.instance.SetNewsDropped(pickReel);
		}

		// Progress moves only when the stage just cleared is the newest one, so replaying an
		// earlier stage leaves it unchanged.
		if (GameLoader.instance.currentStage.currentStage == GameLoader.instance.saveData.StageProgress) {
			GameLoader.instance.saveData.StageProgress += 1;
		}
		GameLoader.instance.SaveData ();
		gameVictory_msg.gameObject.SetActive (true);
		gameVictory_msg.setCoin (pickCoinB, pickCoinT);
		gameVictory_msg.showMsg ();
	}

	AudioSource setSound (string soundName)
	{
		AudioClip _sound = Resources.Load (soundName) as AudioClip;
		// Each sound gets its own child object, so it is destroyed along with this one. Because
		// playOnAwake is off, it plays only when Play is called.
		GameObject go = new GameObject ();
		go.transform.position = gameObject.transform.position;
		go.transform.parent = gameObject.transform;
		AudioSource _audio = go.AddComponent<AudioSource> ();
		_audio.clip = _sound;
		_audio.loop = true;
		_audio.playOnAwake = false;
		return _audio;
	}

	void checkGoal (bool isWin)
	{
		if (isWin) {
			// A win extends the win streak and clears the loss streak, and a loss does the
			// opposite.
			int continuousWin = PlayerPrefs.GetInt ("continuousWin", 0);
			PlayerPrefs.SetInt ("continuousWin", continuousWin + 1);
			PlayerPrefs.SetInt ("continuousLose", 0);
		} else {
			int continuousLose = PlayerPrefs.GetInt ("continuousLose", 0);
			PlayerPrefs.SetInt ("continuousLose", continuousLose + 1);
			PlayerPrefs.SetInt ("continuousWin", 0);
		}

		int allChallenge = PlayerPrefs.GetInt ("allChallenge", 0);
		PlayerPrefs.SetInt ("allChallenge", allChallenge + 1);

		System.DateTime nowTime = new System.DateTime();
		nowTime = System.DateTime.Now;
		string nowDay = nowTime.ToString("yyyyMMdd");
		// If no date is stored yet, today is used, so the first battle counts as the same day and
		// gives a count of 1.
		string lastDay = PlayerPrefs.GetString("lastTime_A",nowDay); 
		if (nowDay == lastDay) { 
			int dayChallenge = PlayerPrefs.GetInt ("dayChallenge", 0);
			PlayerPrefs.SetInt ("dayChallenge", dayChallenge + 1);
		} else { 
			PlayerPrefs.SetInt ("dayChallenge", 1); 
		} 
		PlayerPrefs.SetString("lastTime_A",nowDay);

		// The string stores five flags that persist across battles. Using skills 2 and 4 on a
		// fresh save gives "0,1,0,1,0".
		string useSkillStr = PlayerPrefs.GetString ("useSkill", "0,0,0,0,0");
		string[] flags = useSkillStr.Split(',');
		for (int i = 0; i < useSkills.Count; i++) {
			flags[useSkills[i]-1] = "1";
		}
		useSkillStr = string.Empty;
		for (int i = 0; i < flags.Length; i++) {
			useSkillStr = useSkillStr + flags[i] + ",";
		}
		// This drops the trailing comma left by the loop.
		useSkillStr = useSkillStr.Substring (0, useSkillStr.Length-1);
		PlayerPrefs.SetString ("useSkill", useSkillStr);
		PlayerPrefs.Save ();
		print ("連贏場次 =" + PlayerPrefs.GetInt ("continuousWin"));
		print ("連輸場次 =" + PlayerPrefs.GetInt ("continuousLose"));
		print ("總挑戰次數 =" + PlayerPrefs.GetInt ("allChallenge"));
		print ("今日挑戰次數 =" + PlayerPrefs.GetInt ("dayChallenge"));
		print ("獲勝時塔的血量 =" + winTowerHP);
		print ("我方死亡數 =" + weRobotDead);
		print ("本場戰鬥時間 =" + gameTimer);
		print ("我方出場小兵數 =" + weRobotCall);
		print ("使用過的戰技 =" + PlayerPrefs.GetString("useSkill"));


		// A goal id is added only when its threshold is met and GetGoalBonus(id, false) returns
		// true.
		if (PlayerPrefs.GetInt ("continuousWin", 0) >= 5 && GameLoader.instance.GetGoalBonus ("goal05", false)) {
			reachGoals.Add ("goal05");
		}
		
		if (PlayerPrefs.GetInt ("continuousWin", 0) >= 10 && GameLoader.instance.GetGoalBonus ("goal06", false)) {
			reachGoals.Add ("goal06");
		}
		
		if (PlayerPrefs.GetInt ("continuousLose", 0) >= 5 && GameLoader.instance.GetGoalBonus ("goal07", false)) {
			reachGoals.Add ("goal07");
		}
		
		if (PlayerPrefs.GetInt ("allChallenge", 0) >= 100 && GameLoader.instance.GetGoalBonus ("goal12", false)) {
			reachGoals.Add ("goal12");
		}

		if (PlayerPrefs.GetInt ("dayChallenge", 0) >= 30 && GameLoader.instance.GetGoalBonus ("goal13", false)) {
			reachGoals.Add ("goal13");
		}

		// Winning with the tower at 1 to 100 HP counts for this goal.
		if (isWin && winTowerHP > 0 && winTowerHP <= 100 && GameLoader.instance.GetGoalBonus ("goal14", false)) {
			reachGoals.Add ("goal14");
		}

		if (isWin && weRobotDead == 0 && GameLoader.instance.GetGoalBonus ("goal19", false)) {
			reachGoals.Add ("goal19");
		}

		if (isWin && gameTimer <= 60 && GameLoader.instance.GetGoalBonus ("goal21", false)) {
			reachGoals.Add ("goal21");
		}

		if (weRobotCall >= 100 && GameLoader.instance.GetGoalBonus ("goal28", false)) {
			reachGoals.Add ("goal28");
		}

		if (weRobotCall >= 300 && GameLoader.instance.GetGoalBonus ("goal29", false)) {
			reachGoals.Add ("goal29");
		}

		// This needs each of the five skills to have been used at some time, not necessarily in
		// this battle.
		if (PlayerPrefs.GetString("useSkill") == "1,1,1,1,1" && GameLoader.instance.GetGoalBonus ("goal11", false)) {
			reachGoals.Add ("goal11");
		}
	}
}
