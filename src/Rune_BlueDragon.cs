/*
 * Follows the object tagged Player at its x position, with y 0 and z 50. Each enemy unit that
 * enters the trigger loses 20% of its original att and shows an attack-down icon. Leaving the
 * trigger gives the att back and clears the icon.
 */
using UnityEngine;

public class Rune_BlueDragon : MonoBehaviour {
    public Sprite icon_att_down;
	// Use this for initialization
	void Start () {
        Transform target = GameObject.FindGameObjectWithTag("Player").transform;

        this.gameObject.transform.position = new Vector3(target.position.x, 0, 50);
        this.gameObject.transform.parent = target;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "en_collider_army" || other.tag == "en_collider_air")
        {
            // The enemy tower is skipped; other enemy colliders must carry an EnCollider.
            if (other.name == "en_tower")
            {
                return;
            }

            En_RobotController robotCon = other.GetComponent<EnCollider>().robotCon;
            // The cast truncates: an original_att of 12 gives 2.4, so 2 is removed. The exit
            // handler adds back the same amount.
            robotCon.att -= (int)( robotCon.original_att* 0.2f);
            robotCon.runeIcon.sprite = this.icon_att_down;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "en_collider_army" || other.tag == "en_collider_air")
        {
            if (other.name == "en_tower")
            {
                return;
            }

            En_RobotController robotCon = other.GetComponent<EnCollider>().robotCon;
            robotCon.att += (int)(robotCon.original_att * 0.2f);
            robotCon.runeIcon.sprite = null;
        }
    }

}
