using UnityEngine;

/// <summary>
/// The currency bar on the "Currency" prefab: shows the save's coins, T coins and onigiri, and
/// holds the purchase a shop button has set up (typevalue, addvalue, lessvalue, bearvalue) until
/// it is confirmed.
/// </summary>
public class B_Coin_Control : MonoBehaviour {

	public static B_Coin_Control instance;
	public IntForImage coin;
	public IntForImage tcoin;
	public IntForImage onigiri;

	public int typevalue;
	public int addvalue;
	public int lessvalue;
	public int bearvalue;

	void Awake () {
		instance = this;
	}

	void Start () {
		CheckCurrency();
	}

	/// <summary>
	/// Adds v (negative to spend) to the save's coins and shows the new count.
	/// </summary>
	public void setMoney(int v) {
		GameLoader.instance.saveData.Coin += v;
		CheckCurrency();
	}

	public void setT_Coin(int v) {
		GameLoader.instance.saveData.TCoin += v;
		CheckCurrency();
	}

	public void setOnigiri(int v) {
		GameLoader.instance.saveData.Onigiri += v;
		CheckCurrency();
	}

	/// <summary>
	/// Redraws the three counts from the save.
	/// </summary>
	public void CheckCurrency() {
		PlayerData data = GameLoader.instance.saveData;
		coin.value = data.Coin;
		tcoin.value = data.TCoin;
		onigiri.value = data.Onigiri;
	}
}
