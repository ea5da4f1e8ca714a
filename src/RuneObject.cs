using UnityEngine;
[System.Serializable]
/// <summary>
/// 選擇符文的儲存用物件
/// </summary>
public class RuneObject {
	/// <summary>
	/// The chosen rune item.
	/// </summary>
	public Item runeType;//選的什麼符文
}
