/*
 * Logs when it wakes and, on start, loads the saved treasure list from the game loader and walks
 * it, reading each treasure's isOpen flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class B_Treasure_Number : MonoBehaviour {
    public B_Treasure_Number() {
    }

    void Awake() {
        Debug.Log("B_Treasure_Number");
    }

    // Use this for initialization
    void Start () {

        List<Treasure> treasureList = GameLoader.instance.saveData.GetTreasureList();
        for (int i = 0; i < treasureList.Count; i++)
        {
            bool _isOpen = treasureList[i].isOpen;
            if (_isOpen)
            {
            }
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
