/*
 * Storm skill that attaches to the Player-tagged object and slows enemy units other than the tower
 * while they are inside its trigger. On entry it subtracts half the original speed, adds the
 * original cooldown once more, tints the image blue and sets isFreeze. On exit it undoes each of
 * those steps, and while a unit stays inside the tint is reapplied. After five seconds the box is
 * zeroed, and the object is destroyed two seconds later.
 */
using UnityEngine;
using System.Collections;

public class Skill_storm : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Transform target = GameObject.FindGameObjectWithTag ("Player").transform;
		gameObject.transform.position = new Vector3 (target.position.x, 0, 50);
		gameObject.transform.parent = target;

		Invoke ("destorySelf", 5);
		setSound ("skill_storm");
	}
	
	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "en_collider_army" || other.tag == "en_collider_air") {
			if(other.name == "en_tower")return;
			
			En_RobotController robotCon = other.GetComponent<EnCollider> ().robotCon;
			// The changes are relative, so entry and exit must pair; for example, speed 4 and
			// cdTime 2 become 2 and 4 inside and return to 4 and 2 on exit.
			robotCon.speed -= robotCon.original_speed / 2;
			robotCon.cdTime += robotCon.original_cdTime;
			robotCon.image.color = new Color (102f / 255, 102f / 255, 1);
			robotCon.isFreeze = true;
		}
	}
	
	void OnTriggerStay2D (Collider2D other) {
		if (other.tag == "en_collider_army" || other.tag == "en_collider_air") {
			if(other.name == "en_tower")return;
			
			En_RobotController robotCon = other.GetComponent<EnCollider> ().robotCon;
			robotCon.image.color = new Color (102f / 255, 102f / 255, 1);
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		if (other.tag == "en_collider_army" || other.tag == "en_collider_air") {
			if(other.name == "en_tower")return;
			
			En_RobotController robotCon = other.GetComponent<EnCollider> ().robotCon;
			robotCon.speed += robotCon.original_speed / 2;
			robotCon.cdTime -= robotCon.original_cdTime;
			robotCon.image.color = new Color (1, 1, 1);
			robotCon.isFreeze = false;
		}
	}
	
	private void setSound(string soundName){
		AudioClip sound = Resources.Load(soundName) as AudioClip;
		AudioSource audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.clip = sound;
		// The storm sound loops until the object is destroyed.
		audioSource.loop = true;
		audioSource.playOnAwake = true;
		audioSource.Play();
	}
	
	private void destorySelf(){
		StartCoroutine (waitDestroy ());
	}

	IEnumerator waitDestroy(){
		gameObject.GetComponent<BoxCollider2D> ().size = new Vector2(0,0);
		yield return new WaitForSeconds (2);
		Destroy (gameObject);
	}
}
