/*
 * Once at start, shows text_Tw when the device language is any Chinese variant and text_En
 * otherwise, on a TextMesh or a UI Text chosen by textType.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckLineage_Text : MonoBehaviour
{
	public enum TextType
	{
		Default,
		UI
	}

	public TextType textType;

	public string text_Tw;

	public string text_En;

	private void Start()
	{
		// Default writes to a TextMesh and UI to a UI Text; the matching component must be on this
		// GameObject.
		if (textType == TextType.Default)
		{
			if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.ChineseSimplified)
			{
				GetComponent<TextMesh>().text = text_Tw;
			}
			else
			{
				GetComponent<TextMesh>().text = text_En;
			}
		}
		else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.ChineseSimplified)
		{
			GetComponent<Text>().text = text_Tw;
		}
		else
		{
			GetComponent<Text>().text = text_En;
		}
	}
}
