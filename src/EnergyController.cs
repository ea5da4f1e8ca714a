/*
 * Fills the energy counter by one per tick until it reaches the saved maximum, at a rate set by
 * the generation speed level. Start waits half a second per scene-length unit plus one second
 * before the first tick. addSpeedLV raises the level, shows the new rate, spawns a star effect
 * that is removed after four seconds, and restarts ticking at once.
 */
using UnityEngine;

public class EnergyController : MonoBehaviour {
	/// <summary>
	/// The number of the current engergy.
	/// </summary>
	public IntForImage num;
	public IntForImage max;
	public CreateNumberWithIcon addEnergyNum;
	public GameObject starObj;

	[HideInInspector]
	public int addSpeed;
	private int speedLV;

	// Use this for initialization
	void Start () {
		
		num.value = 0;
		max.value = GameLoader.instance.saveData.EnergyMax;
		speedLV = GameLoader.instance.saveData.EnergyGenSpeedLevel;
		addSpeed = Generator.GenerateEnvirEngGenSpd(speedLV);
		addEnergyNum.setNumber (addSpeed);

		int mapLength = GameLoader.instance.currentStage.stageData.sceneLength;
		// The interval is 1 / addSpeed seconds, so an addSpeed of 4 gives one unit every 0.25 s.
		InvokeRepeating ("upDataEnergy", mapLength * 0.5f + 1, 1.0f / addSpeed);
	}

	/// <summary>
	/// 增加能量速度等级
	/// </summary>
	public void addSpeedLV(){
		// Cancelling first stops the old-rate timer from running alongside the new one.
		CancelInvoke ("upDataEnergy");
		
		speedLV ++;
		addSpeed = Generator.GenerateEnvirEngGenSpd(speedLV);
		addEnergyNum.setNumber (addSpeed);
		GameObject star = (GameObject)Instantiate (starObj, addEnergyNum.transform.position, Quaternion.identity);
		Destroy (star, 4);

		InvokeRepeating ("upDataEnergy", 0, 1.0f / addSpeed);
	}
	
	private void upDataEnergy(){
		if (num.value < max.value) {
			num.value += 1;
		} 
	}
}
