/*
 * On start, triples our tower's max HP and the attack tower's att, both from their base values, so
 * the boost does not compound. It shows an HP-up sprite on the tower's rune icon and spawns an
 * attack-up icon over the attack tower. It finds both objects by the names "we_tower" and
 * "attTower".
 */
using UnityEngine;

public class Rune_BlackTortoise : MonoBehaviour {
    public GameObject icon_hp_up;
    public GameObject icon_att_up;
	// Use this for initialization
	void Start () {

        GameObject we_tower = GameObject.Find("we_tower");
        TowerController we_towerCon = we_tower.GetComponent<TowerController>();

        we_towerCon.maxHP = we_towerCon.original_maxHP*3;
        we_towerCon.runeIcon.sprite = icon_hp_up.GetComponent<SpriteRenderer>().sprite;

        GameObject attTower = GameObject.Find("attTower");
        AttTowerController weatTowerCon = attTower.GetComponent<AttTowerController>();
        weatTowerCon.att = weatTowerCon.or_att*3;
        SpriteRenderer image = attTower.GetComponent<SpriteRenderer>();
        // Half the sprite's height plus 0.3 puts the icon just above the attack tower's top edge.
        Vector3 position = new Vector3(attTower.transform.position.x, attTower.transform.position.y + image.bounds.size.y / 2 + 0.3f, attTower.transform.position.z);
        Instantiate(this.icon_att_up, position, Quaternion.identity);
    }
}
