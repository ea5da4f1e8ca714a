/*
 * Builds the team display on start: for each party slot it finds the soldier with the same SN in
 * the saved soldier list, spawns the prefab for that soldier's type at the slot's fixed position
 * and sets its level text, and destroys the slot's level object when the slot is empty or the type
 * is zero or below.
 */
using UnityEngine;
using System.Collections.Generic;

public class B_Team : MonoBehaviour {
    public GameObject[] members;
	public GameObject[] lvTexts;
    public GameObject[] lvs;

    void Awake() {
        Debug.Log("B_Team");
    }

    // Use this for initialization
    void Start () {
        List<Soldier> soldierList = GameLoader.instance.saveData.GetSolderList();
        Soldier[] party = GameLoader.instance.saveData.GetParty();

        
        // One position per slot, so the party may hold at most five entries; lvTexts and lvs are
        // indexed by slot as well.
        List<Vector3> position = new List<Vector3>();
        position.Add(new Vector3(0, -1.1f, 90));
        position.Add(new Vector3(1.2f, -0.85f, 92));
        position.Add(new Vector3(2.4f, -0.6f, 95));
        position.Add(new Vector3(3.75f, -0.8f, 92));
        position.Add(new Vector3(5, -1.1f, 90));

        for (int i = 0; i < party.Length; i++)
        {
            if (party[i] != null)
            {
                for (int j = 0; j < soldierList.Count; j++)
                {
                    // A slot whose SN matches no soldier spawns nothing and keeps its level
                    // object.
                    if (party[i].SN == soldierList[j].SN)
                    {
                        Soldier soldier = soldierList[j];
                        int type = soldier.SoldierType;
                        if (type > 0)
                        {
                            // members is indexed by SoldierType, so only members[1] onward are
                            // spawned here.
                            Instantiate(members[type], position[i], transform.rotation);
					lvTexts[i].GetComponent<IntForImage>().value = soldier.Level;
                            Debug.Log("soldier.Level = " + soldier.Level);
                        }
                        else
                        {
                            Destroy(lvs[i]);
                        }
                    }
                }
            }
            else
            {
                Destroy(lvs[i]);
            }

        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
