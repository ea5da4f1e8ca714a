using UnityEngine;

public class MapAudioPlayer : MonoBehaviour {
	public static MapAudioPlayer instance
	{
		get; private set;
	}
	private AudioSource audioPlayer;

	void Awake() {
		// The latest Awake wins; callers reach the player through this static.
		instance = this;

		audioPlayer = GetComponent<AudioSource>();

	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PlaySound(AudioClip audio) {
		// PlayOneShot lets overlapping sounds play without cutting each other off.
		audioPlayer.PlayOneShot(audio);
	}

}
