/*
 * Once at start, shows the first sprite when the device language is any Chinese variant and the
 * second otherwise, on a SpriteRenderer or a UI Image chosen by type.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckLineage_Imeage : MonoBehaviour
{
	public enum ImageType
	{
		Default,
		UI
	}

	public ImageType type;

	public Sprite[] sprites;

	private void Start()
	{
		// Both branches index sprites directly, so the array needs two entries, and the target
		// component must be on this GameObject.
		if (type == ImageType.Default)
		{
			if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.ChineseSimplified)
			{
				GetComponent<SpriteRenderer>().sprite = sprites[0];
			}
			else
			{
				GetComponent<SpriteRenderer>().sprite = sprites[1];
			}
		}
		else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.ChineseSimplified)
		{
			GetComponent<Image>().sprite = sprites[0];
		}
		else
		{
			GetComponent<Image>().sprite = sprites[1];
		}
	}
}
