/*
 * Shows the five party slots as soldier models at fixed positions and keeps the saved party in
 * step with them. Awake publishes the static instance so other scripts can call setPartyN and
 * DestroyParty, and Start spawns models for the saved party. Each setPartyN reloads the saved
 * party, spawns the model for its slot, stores the soldier and saves. DestroyParty removes a
 * slot's model by index 0 to 4.
 */
using UnityEngine;

public class K_PartyData : MonoBehaviour {

    /// <summary>
    /// One model per slot: party array index i maps to field party(i+1).
    /// </summary>
    private GameObject party1;
    private GameObject party2;
    private GameObject party3;
    private GameObject party4;
    private GameObject party5;


    /// <summary>
    /// Set in Awake, so callers must not use it before this object has awoken.
    /// </summary>
    public static K_PartyData instance;
    /// <summary>
    /// Indexed by SoldierType; setAllParty skips types of 0 or below.
    /// </summary>
    public GameObject[] allSoldier;
    private Soldier[] partys;
    void Awake()
    {
        instance = this;
    }
	// Use this for initialization
	void Start () {
        setAllParty();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void setAllParty()
    {
        // Assumes the saved party has at least five entries, since slots 0 to 4 are read without a
        // length check.
        partys = GameLoader.instance.saveData.GetParty();

        if (partys[0] != null)
        {
            int num = partys[0].SoldierType;
            // A null slot or a SoldierType of 0 or less spawns nothing and leaves the field
            // unchanged. Example: type 3 in slot 0 spawns allSoldier[3] at (-5.15, -1.1, 99).
            if (num > 0)
            {
                party1 = (GameObject)Instantiate(allSoldier[num], new Vector3(-5.15f, -1.1f, 99), Quaternion.identity);
            }
        }

        if (partys[1] != null)
        {
            int num = partys[1].SoldierType;
            if (num > 0)
            {
                party2 = (GameObject)Instantiate(allSoldier[num], new Vector3(-3.7f, -1.55f, 98), Quaternion.identity);
            }
        }

        if (partys[2] != null)
        {
            int num = partys[2].SoldierType;
            if (num > 0)
            {
                party3 = (GameObject)Instantiate(allSoldier[num], new Vector3(-2.2f, -2f, 97), Quaternion.identity);
            }
        }

        if (partys[3] != null)
        {
            int num = partys[3].SoldierType;
            if (num > 0)
            {
                party4 = (GameObject)Instantiate(allSoldier[num], new Vector3(-0.6f, -1.55f, 98), Quaternion.identity);
            }
        }

        if (partys[4] != null)
        {
            int num = partys[4].SoldierType;
            if (num > 0)
            {
                party5 = (GameObject)Instantiate(allSoldier[num], new Vector3(1.2f, -1.1f, 99), Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Unlike setAllParty, num is not checked, so it must be a valid allSoldier index; any earlier
    /// model in party1 is overwritten, not destroyed.
    /// </summary>
    public void setParty1(int num, Soldier soldier)
    {
        partys = GameLoader.instance.saveData.GetParty();
        party1 = (GameObject)Instantiate(allSoldier[num], new Vector3(-5.15f, -1.1f, 99), Quaternion.identity);
        partys[0] = soldier;
        // Reloading before the write means only this slot changes against the saved data;
        // SaveParty then SaveData persists it, the same order K_LeaveTeam uses.
        GameLoader.instance.saveData.SaveParty(partys);
        GameLoader.instance.SaveData();
    }

    public void setParty2(int num, Soldier soldier)
    {
        partys = GameLoader.instance.saveData.GetParty();
        party2 = (GameObject)Instantiate(allSoldier[num], new Vector3(-3.7f, -1.5f, 98), Quaternion.identity);
        partys[1] = soldier;
        GameLoader.instance.saveData.SaveParty(partys);
        GameLoader.instance.SaveData();
    }
    public void setParty3(int num, Soldier soldier)
    {
        partys = GameLoader.instance.saveData.GetParty();
        party3 = (GameObject)Instantiate(allSoldier[num], new Vector3(-2.2f, -2f, 97), Quaternion.identity);
        partys[2] = soldier;
        GameLoader.instance.saveData.SaveParty(partys);
        GameLoader.instance.SaveData();
    }
    public void setParty4(int num, Soldier soldier)
    {
        partys = GameLoader.instance.saveData.GetParty();
        party4 = (GameObject)Instantiate(allSoldier[num], new Vector3(-0.6f, -1.5f, 98), Quaternion.identity);
        partys[3] = soldier;
        GameLoader.instance.saveData.SaveParty(partys);
        GameLoader.instance.SaveData();
    }
    public void setParty5(int num, Soldier soldier)
    {
        partys = GameLoader.instance.saveData.GetParty();
        Debug.Log(num+" , ");
        party5 = (GameObject)Instantiate(allSoldier[num], new Vector3(1.2f, -1.1f, 99), Quaternion.identity);
        partys[4] = soldier;
        GameLoader.instance.saveData.SaveParty(partys);
        GameLoader.instance.SaveData();
    }

    public void DestroyParty(int num)
    {
        // Indexes outside 0 to 4 match no case and do nothing; the saved party is not changed
        // here, so callers save it themselves, as K_LeaveTeam does.
        switch (num)
        { 
           case 0:
                if (party1 != null)
                {
                    // The field still refers to the destroyed object, which Unity's == null check
                    // then treats as null.
                    Destroy(party1);
                }
                break;
            case 1:
                if (party2 != null)
                {
                    Destroy(party2);
                }
                break;
            case 2:
                if (party3 != null)
                {
                    Destroy(party3);
                }
                break;
            case 3:
                if (party4 != null)
                {
                    Destroy(party4);
                }
                break;
            case 4:
                if (party5 != null)
                {
                    Destroy(party5);
                }
                break;

        }
    }
}
