/*
 * Retries the achievement sync by first uploading any locally stored goal codes and then fetching
 * the goal list for H_ScrollItemScript to display. DoSend picks the path from the encrypted "Goal"
 * PlayerPrefs entry. SendAchievement posts the codes and, on a "success" reply, clears that entry
 * and chains into Send; Send on its own only queries the list. Each request shows a loading object
 * while it runs, and the reply reaches Success or Fail through the delegates passed in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Security.Cryptography;
using System.Text;
using System;

public class H_Retry_But : RSButton2D {

	public delegate void SuccessDel(string text);
	public delegate void FailDel(string error);

	public GameObject message_Obj;
	public GameObject loding_list;

	/// <summary>
	/// Base server address, read from InterfacingParameter on every DoSend. Both coroutines append
	/// their paths to it, including the Send call chained from SendAchievement.
	/// </summary>
	private string dns;

	public override void Start() {
	}

	public override void touchUpButton() {
		DoSend(Success, Fail);
	}

	public void DoSend(SuccessDel success, FailDel fail) {
		InterfacingParameter interfacingParameter = new InterfacingParameter();
		dns = interfacingParameter.dns;

		//送獎勵時取得資料
		string goalCode = PlayerPrefs.GetString("Goal", string.Empty);
		if(string.IsNullOrEmpty(goalCode)) {
			goalCode = string.Empty;
		} else {
			goalCode = AES256Coder.AES256Decrypt(PlayerData.AESKey, goalCode);
		}
		
		//去除前後逗號
		if(!string.IsNullOrEmpty(goalCode)) {
			if(goalCode.StartsWith(",")) {
				goalCode = goalCode.Substring(1);
			}
			if(goalCode.EndsWith(",")) {
				goalCode = goalCode.Substring(0, goalCode.Length-1);
			}
			Debug.Log(goalCode + "-------");
			StartCoroutine(SendAchievement(success, fail, dns+"welrotor4/goal_got.do?method=doInsertMobile", GameLoader.instance.fbForm.id, goalCode));
		} else {
			StartCoroutine(Send(success, fail, dns+"welrotor4/goal_list.do?method=doQueryMobile", GameLoader.instance.fbForm.id));
		}
	}


	
	//傳送獲得成就的資料
	public IEnumerator SendAchievement(SuccessDel success, FailDel fail, string url, string fbOpenId, string goalCode) {
		// Spawned at z 20 before the request and destroyed after the reply is handled, whether it
		// succeeded or failed.
		GameObject loding_list_PObj = (GameObject)Instantiate(loding_list, new Vector3(0f, 0f, 20f), Quaternion.identity);
		
		string key = "YOUR_GOAL_KEY";
		WWWForm _wwwform = new WWWForm();
		// The same key string later decrypts the server's reply.
		_wwwform.AddField("fbOpenId",RS_AES.AES_EncryptStringFromString(fbOpenId, key));
		_wwwform.AddField("goalCode",RS_AES.AES_EncryptStringFromString(goalCode, key));
		
		WWW _www = new WWW(url, _wwwform);
		yield return _www;
		
		if(_www.error == null) {
			print("連線成功");
			Debug.Log("return text1 = "+_www.text);
			string returnText = AES256Coder.AES256Decrypt(key, _www.text);
			// Only the decrypted reply "success" counts. It clears the stored codes by saving an
			// encrypted empty string, then requests the updated list.
			if(returnText.Equals("success")) {
				goalCode = string.Empty;
				goalCode = AES256Coder.AES256Encrypt(PlayerData.AESKey, goalCode);
				PlayerPrefs.SetString("Goal", goalCode);
				StartCoroutine(Send(success, fail, dns+"welrotor4/goal_list.do?method=doQueryMobile", GameLoader.instance.fbForm.id));
			} else {
				fail(_www.text);
			}
		} else {
			print("連線失敗");
			Debug.LogError(_www.error);
			fail(_www.error);
		}
		
		Destroy(loding_list_PObj);
	}



	public IEnumerator Send(SuccessDel success, FailDel fail, string url, string fbOpenId) {
		GameObject loding_list_PObj = (GameObject)Instantiate(loding_list, new Vector3(0f, 0f, 20f), Quaternion.identity);
		
		string key = "YOUR_GOAL_KEY";
		WWWForm _wwwform = new WWWForm();
		_wwwform.AddField("fbOpenId",RS_AES.AES_EncryptStringFromString(fbOpenId, key));
		
		WWW _www = new WWW(url, _wwwform);
		yield return _www;

		if(_www.error == null) {
			print("連線成功");
			Debug.Log("return text1 = "+_www.text);
			success(_www.text);
		} else {
			print("連線失敗");
			Debug.LogError(_www.error);
			fail(_www.error);
		}
		
		Destroy(loding_list_PObj);
	}

	/// <summary>
	/// Decrypts and parses the reply as GetGoalList, then stores the list in the static
	/// H_ScrollItemScript.goalList before GenerateObjects reads it. The message dialog is closed
	/// only after that.
	/// </summary>
	private void Success(string text) {
		string key = "YOUR_GOAL_KEY";
		Debug.Log(RS_AES.AES_DecryptStringFromString(text, key));
		string decrypttext = RS_AES.AES_DecryptStringFromString(text, key);
		GetGoalList getGoalList = JsonMapper.ToObject<GetGoalList>(decrypttext);
		H_ScrollItemScript.goalList = getGoalList.goalList;
		H_ScrollItemScript.instance.GenerateObjects();
		Destroy(message_Obj);
	}

	private void Fail(string error) {
	}

}
