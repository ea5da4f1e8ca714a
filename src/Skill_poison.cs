/*
 * Poison skill that attaches to the Player-tagged object and damages enemy units other than the
 * tower in pulses. The trigger box stays at zero size and is restored for 0.1 s once per second.
 * Each hit spawns a poison effect on the unit and deals one twentieth of its original maximum HP.
 * After the pulses end, the box stays shut and the object is destroyed a second later.
 */
using UnityEngine;
using System.Collections;

public class Skill_poison : MonoBehaviour {
	public GameObject poisonAtt;
	private BoxCollider2D box;
	private Vector2 beforeSize;
	private AudioSource audioSource;
	private int sceond =10;

	void Awake(){
		box = GetComponent<BoxCollider2D> ();
		// The scene-set size is saved before Start zeroes it, so that each pulse can restore it.
		beforeSize = box.size;
	}

	// Use this for initialization
	void Start () {
		Transform target = GameObject.FindGameObjectWithTag ("Player").transform;
		gameObject.transform.position = new Vector3 (target.position.x, 0, 50);
		gameObject.transform.parent = target;
		box.size = Vector2.zero;
		setSound ("skill_posion");
		InvokeRepeating ("attFun", 1, 1);
	}
	
	private void attFun(){
		// Starts at 10 and is decremented first, so values 9 down to 0 give ten pulses and the
		// call that reaches -1 ends them.
		sceond--;
		if (sceond >= 0) {
			StartCoroutine (waitAtt ());
		} else {
			CancelInvoke ("attFun");
			StartCoroutine (waitDestroy ());
		}
	}

	IEnumerator waitAtt(){
		box.size = beforeSize;
		yield return new WaitForSeconds (0.1f);
		box.size = Vector2.zero;
	}

	IEnumerator waitDestroy(){
		box.size = Vector2.zero;
		yield return new WaitForSeconds (1);
		Destroy (gameObject);
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "en_collider_army" || other.tag == "en_collider_air") {
			if(other.name == "en_tower")return;
			
			En_RobotController robotCon = other.GetComponent<EnCollider> ().robotCon;
			GameObject poison = (GameObject)Instantiate(poisonAtt,robotCon.image.transform.position,Quaternion.identity);
			poison.transform.parent = other.transform;
			
			robotCon.hurtFun (robotCon.original_maxHP / 20);
		}
	}
	
	private void setSound(string soundName){
		AudioClip sound = Resources.Load(soundName) as AudioClip;
		audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.clip = sound;
		audioSource.loop = false;
		audioSource.playOnAwake = true;
		audioSource.Play();
	}

}
