/*
 * Shows the chosen stage number and lets buttons step it between 1 and the saved progress. It then
 * stores the stage and loads the preparation scene, or returns to the main scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapSelect : MonoBehaviour {
	GameObject stageText;
	Text text;
	public int stage = 1;
	// Use this for initialization
	void Awake ()
	{
		stageText = GameObject.Find("stageText");
		text = stageText.GetComponent<Text>();
	}
	void Start ()
	 
	{
	}
	// Update is called once per frame
	void Update ()
	{
		// Rewritten every frame, so the label tracks stage without each button updating it.
		text.text = string.Format("第 " + stage + " 關", new object[0]);
	}

	/// <summary>
	/// Backs the stage.
	/// </summary>
	public void BackStage()
	{
		if(stage>1)
			--stage;
	}

	/// <summary>
	/// Nexts the stage.
	/// </summary>
	public void NextStage()
	{
		// NextStage never raises stage above StageProgress, nor past the balance file's last stage.
		if (stage < GameLoader.instance.saveData.StageProgress && Generator.LoadStageData(stage + 1) != null)
			++stage;
	}

	/// <summary>
	/// Sets the stage and change scene.
	/// </summary>
	public void SetStageAndChangeScene()
	{
		// The choice is stored on GameLoader.instance before the scene load.
		GameLoader.instance.currentStage = new CurrentStageData(stage);
		Application.LoadLevel("PrepareBattle");
	}

	/// <summary>
	/// Back this instance.
	/// </summary>
	public void Back()
	{
		Application.LoadLevel("B_Main");
	}
}
