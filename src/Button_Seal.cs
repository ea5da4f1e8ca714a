/*
 * Lets the player spend stored energy to raise the energy generation speed level, up to level 10.
 * Start reads the saved level, shows level minus one and shows the cost that Generator gives for
 * speedLV + 1. Each physics step the animator's isCanPush flag follows whether energy covers that
 * cost. On a press, buttonEven checks the same condition again, deducts the cost, advances the
 * level, shows the next cost and calls EnergyController.addSpeedLV.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Button_Seal : MonoBehaviour, IPointerDownHandler {
	public EnergyController energyCon;
	public IntForImage sealLv;
	public IntForImage sealValue;

	private int speedLV;
	private Animator anim;
	/// <summary>
	/// 播放声音。
	/// </summary>
	private AudioSource yesMus,alertMus,footprint_upMus;


	/// <summary>
	/// True while the upgrade is unaffordable, so the alert sound plays once on the step it becomes
	/// affordable rather than on every step.
	/// </summary>
	private bool isAlert = true;

	void Start(){
		speedLV = GameLoader.instance.saveData.EnergyGenSpeedLevel;
		sealLv.value = speedLV - 1;
		sealValue.value = Generator.GenerateEnvirBattleEngReq (speedLV + 1);
		anim = GetComponent<Animator> ();
		anim.SetBool ("isCanPush", false);

		//设置声音
		yesMus = setSound ("sound_but_yes");
		alertMus = setSound ("sound_alert");
		footprint_upMus = setSound ("sound_footprint_up");
	}

	/// <summary>
	/// 检查按钮是否可以被按下
	/// </summary>
	void FixedUpdate(){
		if (energyCon.num.value >= sealValue.value && speedLV < 10) {
			anim.SetBool("isCanPush",true);
			if(isAlert){
				isAlert = false;
				alertMus.Play();
			}
		} else {
			anim.SetBool("isCanPush",false);
			isAlert = true;
		}

	}

	public void buttonEven(){
		//播放按钮声音
		yesMus.Play ();

		if (speedLV < 10 && energyCon.num.value >= sealValue.value) {
			speedLV ++;

			energyCon.num.value -= sealValue.value;
			sealLv.value = speedLV - 1;
			sealValue.value = Generator.GenerateEnvirBattleEngReq(speedLV+1);
			energyCon.addSpeedLV();
			footprint_upMus.Play();
		}
	}

	#region IPointerDownHandler implementation
	public void OnPointerDown (PointerEventData data)
	{ 
		
	}
	#endregion

	/// <summary>
	/// Each sound gets its own child object with a non-looping AudioSource that does not play on
	/// awake, so it sounds only when Play is called.
	/// </summary>
	private AudioSource setSound(string soundName){
		AudioClip sound = Resources.Load(soundName) as AudioClip;
		GameObject obj = new GameObject ();
		obj.transform.position = gameObject.transform.position;
		obj.transform.parent = gameObject.transform;
		AudioSource audioSource = obj.AddComponent<AudioSource>();
		audioSource.clip = sound;
		audioSource.loop = false;
		audioSource.playOnAwake = false;
		return audioSource;
	}


}
