/*
 * Reads successNum from I_Data.instance and writes a success message on this object's TextMesh, in
 * Chinese when the system language name starts with "Chinese" and in English otherwise.
 */
using UnityEngine;

public class I_Success_Message : MonoBehaviour {

	int num;

	// Use this for initialization
	void Start () {
		
		num = I_Data.instance.successNum;

		TextMesh theTextMesh = (TextMesh)gameObject.GetComponent(typeof(TextMesh));

		bool cht = true;

		string language = Application.systemLanguage.ToString();
		// StartsWith matches the Chinese, ChineseSimplified and ChineseTraditional language names
		// alike.
		if(language.StartsWith("Chinese")){ //zh-Hant
			cht = true;
		}else{ //en
			cht = false;
		}

		// Case 1 and the default set the same text, so the count does not change the message.
		switch(num){
		case 1:
			if(cht){
				theTextMesh.text = "邀請成功!";
			}else{
				theTextMesh.text = "Invited friends success!";
			}
			
			break;
		default:
			if(cht){
				theTextMesh.text = "邀請成功!";
			}else{
				theTextMesh.text = "Invited friends success!";
			}
			
			break;
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
