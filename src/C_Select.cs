/*
 * Switches between four store panels by moving them along z. Each click is raycast at the cursor,
 * and a hit on one of the c_ named tabs calls SwitchItem, which puts the chosen panel at z 20 and
 * the other three at z 25. A yes sound plays only when a tab click has set isSoundOn, and the flag
 * is cleared once the sound plays.
 */
using UnityEngine;

public class C_Select : MonoBehaviour {
    public GameObject coin;
    public GameObject onigiri;
    public GameObject toy;
    public GameObject bear;
	private AudioSource yesAudioSource;
	private AudioClip _yesMus;
	private bool isSoundOn;


	void Start(){
		isSoundOn = false;
	}

    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            Vector2 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A raycast with zero direction reports only a collider that lies under the clicked
            // point.
            RaycastHit2D hit = Physics2D.Raycast(wp, Vector2.zero);
            // A click on empty space changes nothing.
            if (hit.transform == null)
            {
                return;
            }

            if (hit.transform.name.Equals("c_coin"))
            {
				isSoundOn = true;
                SwitchItem(20, 25, 25, 25);
            }

            if (hit.transform.name.Equals("c_onigiri"))
            {
				isSoundOn = true;
                SwitchItem(25, 20, 25, 25);
            }

			if (hit.transform.name.Equals("c_toy"))
			{
				isSoundOn = true;
				SwitchItem(25, 25, 20, 25);
			}

            if (hit.transform.name.Equals("c_bear"))
            {
				isSoundOn = true;
                SwitchItem(25, 25, 25, 20);
            }
        }
    }

    /// <summary>
    /// Every panel is moved to x 0, y 0; only the z values differ between calls.
    /// </summary>
    public void SwitchItem(float coinZ, float onigiriZ, float toyZ, float bearZ)
    {
        coin.transform.position = new Vector3(0,0, coinZ);
        onigiri.transform.position = new Vector3(0,0, onigiriZ);
		toy.transform.position = new Vector3(0,0, toyZ);
        bear.transform.position = new Vector3(0,0, bearZ);

      	// A call from outside Update leaves isSoundOn false, so it moves the panels without sound.
      	if (isSoundOn) {
			// Play Sound
			_yesMus = Resources.Load ("sound_but_yes") as AudioClip;
			// The AudioSource is added on the first play and reused after.
			if (yesAudioSource == null)
				yesAudioSource = this.gameObject.AddComponent<AudioSource> ();
			// The clip is loaded again from Resources on every play.
			yesAudioSource.clip = _yesMus;
			yesAudioSource.playOnAwake = false;
			yesAudioSource.Play ();
			isSoundOn = false;
		}
    }
}
