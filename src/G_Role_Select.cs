/*
 * Shows three selectable bear characters, enlarges the one the player taps, and places a highlight
 * and a language-specific name sprite over it. Start restores the index stored under the
 * role_select PlayerPrefs key, or 0 if there is none, and fixes the language once from the system
 * language. Update turns each click on a bear into a RoleSelect call. RoleSelect rewrites all
 * three bears' transforms and records the index that getRole_Select returns.
 */
using UnityEngine;


public class G_Role_Select : MonoBehaviour {

	public GameObject backRay;
	public GameObject bear1;
	public GameObject bear2;
	public GameObject bear3;
	public GameObject bear_name;
	public Sprite bear1_tw;
	public Sprite bear1_en;
	public Sprite bear2_tw;
	public Sprite bear2_en;
	public Sprite bear3_tw;
	public Sprite bear3_en;

	//角色
	private int role_Select;

	/// <summary>
	/// Set once in Start: 1 for any Chinese system language, 2 otherwise. RoleSelect reads it to
	/// choose the _tw or _en name sprite.
	/// </summary>
	private int lang;

	void Start () {
		int role = 0;
		if(PlayerPrefs.HasKey("role_select")) {
			role = PlayerPrefs.GetInt("role_select");
		}

		string selectLang = Application.systemLanguage.ToString();
		// Chinese, ChineseSimplified and ChineseTraditional all begin with this prefix, so each of
		// them maps to lang 1.
		if(selectLang.StartsWith("Chinese")) {
			lang = 1;
		} else {
			lang = 2;
		}


		// This call must come after lang is set, because RoleSelect picks the name sprite from it.
		RoleSelect(role);

	}

	void Update () {
		if(Input.GetButtonDown("Fire1")) {
			Vector2 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			// A zero-direction 2D raycast returns the collider under the click point. If nothing
			// is there, hit.transform is null, no branch matches, and the selection stays as it
			// was.
			RaycastHit2D hit = Physics2D.Raycast(p, Vector2.zero);
			if(hit.transform == bear1.transform) {
				RoleSelect(0);
			} else if(hit.transform == bear2.transform) {
				RoleSelect(1);
			} else if(hit.transform == bear3.transform) {
				RoleSelect(2);
			}
		}
	}

	private void RoleSelect(int i) {
		// Each case puts the chosen bear at scale 0.6 and y -0.25 and the other two at scale 0.4
		// and y -1, keeping every z, then moves backRay and bear_name over the chosen bear. An
		// index outside 0 to 2 changes nothing, including role_Select.
		switch(i) {
			case 0:
			bear1.transform.position = new Vector3(0.55f, -0.25f, bear1.transform.position.z);
			bear1.transform.localScale = new Vector3(0.6f, 0.6f, 1);
			bear2.transform.position = new Vector3(-3.5f, -1, bear2.transform.position.z);
			bear2.transform.localScale = new Vector3(0.4f, 0.4f, 1);
			bear3.transform.position = new Vector3(3.75f, -1, bear3.transform.position.z);
			bear3.transform.localScale = new Vector3(0.4f, 0.4f, 1);
			backRay.transform.position = new Vector3(0.55f, -0.25f, backRay.transform.position.z);


			if(lang == 1) {
				bear_name.GetComponent<SpriteRenderer>().sprite = bear1_tw;
			} else {
				bear_name.GetComponent<SpriteRenderer>().sprite = bear1_en;
			}
			bear_name.transform.position = new Vector3(0.35f, 2.2f, bear_name.transform.position.z);

			role_Select = 0;
			break;
		case 1:
			bear2.transform.position = new Vector3(-3.5f, -0.25f, bear2.transform.position.z);
			bear2.transform.localScale = new Vector3(0.6f, 0.6f, 1);
			bear1.transform.position = new Vector3(0.55f, -1, bear1.transform.position.z);
			bear1.transform.localScale = new Vector3(0.4f, 0.4f, 1);
			bear3.transform.position = new Vector3(3.75f, -1, bear3.transform.position.z);
			bear3.transform.localScale = new Vector3(0.4f, 0.4f, 1);
			backRay.transform.position = new Vector3(-3.6f, -0.25f, backRay.transform.position.z);

			if(lang == 1) {
				bear_name.GetComponent<SpriteRenderer>().sprite = bear2_tw;
			} else {
				bear_name.GetComponent<SpriteRenderer>().sprite = bear2_en;
			}
			bear_name.transform.position = new Vector3(-3.5f, 2.2f, bear_name.transform.position.z);

			role_Select = 1;
			break;
		case 2:
			bear3.transform.position = new Vector3(3.75f, -0.25f, bear3.transform.position.z);
			bear3.transform.localScale = new Vector3(0.6f, 0.6f, 1);
			bear2.transform.position = new Vector3(-3.5f, -1, bear2.transform.position.z);
			bear2.transform.localScale = new Vector3(0.4f, 0.4f, 1);
			bear1.transform.position = new Vector3(0.55f, -1, bear1.transform.position.z);
			bear1.transform.localScale = new Vector3(0.4f, 0.4f, 1);
			backRay.transform.position = new Vector3(3.8f, -0.25f, backRay.transform.position.z);

			if(lang == 1) {
				bear_name.GetComponent<SpriteRenderer>().sprite = bear3_tw;
			} else {
				bear_name.GetComponent<SpriteRenderer>().sprite = bear3_en;
			}
			bear_name.transform.position = new Vector3(3.8f, 2.2f, bear_name.transform.position.z);

			role_Select = 2;
			break;
		}
	}
	
	public int getRole_Select() {
		return role_Select;
	}
}
