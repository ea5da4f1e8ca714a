using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Opens the pause message from a tap or when the app comes back from the background.
/// </summary>
public class StopButton : MonoBehaviour {

	public GameStop_msg stopMsg;
	//ボタン押しのSE
	private AudioSource yesMus;

	// Use this for initialization
	void Start () {
		this.yesMus = this.setSound ("sound_but_yes");
	}

	//タップした時のみ呼ばれる+++++++++++++++++++++++++++++++
	public void buttonEven(){
		if(!Goal_A_Battlefield.instance.isGameStop){
			yesMus.Play ();
			stopMsg.gameObject.SetActive (true);
			stopMsg.GetComponent<GameStop_msg> ().showMsg ();
		}
	}

	void OnApplicationPause (bool pauseStatus) {
		// Only on coming back from the background (pauseStatus false), and not if already stopped,
		// so the message is never shown twice.
		if(!pauseStatus){
			if(!Goal_A_Battlefield.instance.isGameStop){
				stopMsg.gameObject.SetActive (true);
				stopMsg.GetComponent<GameStop_msg> ().showMsg ();
			}
		}
	}

	//SE設置(UIなのでAudioListner持たせる場所を設置)
	private AudioSource setSound(string soundName){
		AudioClip audioClip = Resources.Load (soundName) as AudioClip;
		// Each sound gets its own child object so it stays with the button.
		GameObject audioObject = new GameObject ();
		audioObject.transform.parent = this.gameObject.transform;
		AudioSource audioSource = audioObject.AddComponent<AudioSource> ();
		audioSource.clip = audioClip;
		audioSource.loop = false;
		audioSource.playOnAwake = false;
		return audioSource;
	}

}
