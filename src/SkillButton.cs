/*
 * Spawns a skill's prefab at the Player-tagged object when this button is tapped, then records the
 * skill number in the battlefield's used-skills list. Press sounds come from Start, and the skill
 * from setSkill, so both must run before input arrives. The first tap clears the single-use flag,
 * so later presses only play the reject sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SkillButton : MonoBehaviour, IPointerDownHandler {
	private GameObject skillObg;

	//必要なスキル番号を保存
	private int useSkill;

	//ボタン押しのSE
	private AudioSource yesMus;

	//放てない場合のSE
	private AudioSource noMus;

	private bool isCanDischarge = true;

	void Awake(){
		
	}

	// Use this for initialization
	void Start () {
		this.yesMus = this.setSound ("sound_but_yes");
		this.noMus = this.setSound ("sound_but_no");
	}

	public void setSkill(int typ){
		this.useSkill = typ;
		Image image = this.GetComponent<Image> ();

		// Skill numbers start at 1 while the resource arrays start at 0, so skill 3 reads index 2.
		int index = typ -1;
		this.skillObg = A_Resources.instance.skillObjs [index];
		image.sprite =  A_Resources.instance.skillButImage[index];
	}

	//使用可能かの判定処理+++++++++++++++++++++++++++++++++++
	public void OnPointerDown(PointerEventData data){
		if (this.isCanDischarge) {
			yesMus.Play ();
		} else {
			noMus.Play ();
		}
	}

	//タップした時のみ呼ばれる+++++++++++++++++++++++++++++++
	public void buttonEven(){
		if (this.isCanDischarge) {
			Image image = this.GetComponent<Image> ();
			// Halves each colour channel to show the button is spent; nothing here sets the flag
			// back, so each button fires once.
			image.color = new Color (0.5f, 0.5f, 0.5f);
			this.isCanDischarge = false;
			Transform player = GameObject.FindGameObjectWithTag("Player").transform;
			Instantiate (this.skillObg, player.position, Quaternion.identity);
			Goal_A_Battlefield.instance.useSkills.Add (this.useSkill);
		}
	}

	//SE設置(UIなのでAudioListner持たせる場所を設置)
	private AudioSource setSound(string soundName){
		AudioClip audioClip = Resources.Load (soundName) as AudioClip;
		GameObject audioObject = new GameObject ();
		audioObject.transform.parent = this.gameObject.transform;
		AudioSource audioSource = audioObject.AddComponent<AudioSource> ();
		audioSource.clip = audioClip;
		audioSource.loop = false;
		audioSource.playOnAwake = false;
		return audioSource;
	}

}
