/*
 * Plays and stops this object's AudioSource and links camera scrolling to it: playing enables a
 * CameraMoveX on this object or a parent, and stopping disables it. Awake publishes a static
 * instance for other scripts.
 */
using UnityEngine;

public class Background_Sound_Control : MonoBehaviour
{
		// Static singleton property
		public static Background_Sound_Control instance{ get; private set;}

		private CameraMoveX cm;
		private AudioSource audioPlayer;

		void Awake ()
		{
				// Set intstance
				instance = this;
				audioPlayer = GetComponent<AudioSource>();
		}
	
		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{

		}

		public void Sound_Play ()
		{
			this.gameObject.GetComponent<AudioSource> ().Play ();
			cm = this.GetComponentInParent<CameraMoveX> ();
			if (cm != null)
				cm.enabled = true;
		}

		public void Sound_Stop ()
		{
				this.gameObject.GetComponent<AudioSource> ().Stop ();
				cm = this.GetComponentInParent<CameraMoveX> ();
				if (cm != null)
						cm.enabled = false;
		}
		
		/// <summary>
		/// PlayOneShot layers the clip over the current music, using the AudioSource cached in
		/// Awake.
		/// </summary>
		public void PlaySound(AudioClip audio){
			audioPlayer.PlayOneShot(audio);
		}
		
}
