/*
 * A fire-rain skill that moves to the player's x position and plays its sound. It deals 50 plus
 * half an enemy's original max HP to each enemy unit entering its trigger, skipping the enemy
 * tower. It removes its parent object after 3 seconds.
 */
using UnityEngine;

public class Skill_fire : MonoBehaviour {
	// Use this for initialization
	void Start ()
    {
        Transform target = GameObject.FindGameObjectWithTag("Player").transform;
        this.gameObject.transform.position = new Vector3(target.position.x, 0, 50);
        // Destroying the parent also removes this child, so the object must have a parent.
        Destroy(this.transform.parent.gameObject,3);
        this.setSound("skill_firerain");
	}
	
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "en_collider_army" || other.tag == "en_collider_air")
        {
            if (other.name == "en_tower")
            {
                return;
            }

            En_RobotController robotCon = other.GetComponent<EnCollider>().robotCon;
            // An enemy with 300 original max HP takes 50 + 150 = 200 damage.
            robotCon.hurtFun(50 +robotCon.original_maxHP/2);

        }
    }

    /// <summary>
    /// Adds a fresh AudioSource to this object and plays the clip at once.
    /// </summary>
    private void setSound(string soundName)
    {
        AudioClip audioClip = Resources.Load(soundName) as AudioClip;

        AudioSource audioSource = this.gameObject.AddComponent<AudioSource>();
        audioSource.clip = audioClip;
        audioSource.loop = false;
        audioSource.playOnAwake = true;
        audioSource.Play();
    }
}
