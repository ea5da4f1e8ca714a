/*
 * Shows three per friend in the list and passes that same number to setT_Coin. For example, 4
 * friends give 12.
 */
using UnityEngine;

public class NewYearTextScript : MonoBehaviour {
    public TextMesh text;
	// Use this for initialization
	void Start () {
        text = GetComponent<TextMesh>();

        int n = GameLoader.instance.friendsList.Count * 3;
        text.text = n.ToString();

        B_Coin_Control.instance.setT_Coin(n);
	}
}
