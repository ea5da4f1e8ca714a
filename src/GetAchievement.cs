/*
 * Syncs achievements with the server and shows the list. DoSend reads the pending goal codes saved
 * under the "Goal" PlayerPrefs key. If any exist, it posts them first and, on a "success" reply,
 * clears the saved codes and then fetches the list; otherwise it fetches the list directly. Each
 * request shows a loading object while it runs and reports through the success or fail delegates,
 * which Start wires to Success (fills H_ScrollItemScript) and Fail (shows FailMessage).
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class GetAchievement : MonoBehaviour
{
		public delegate void SuccessDel(string text);
		public delegate void FailDel(string error);
	
		//api網站
		private  string dns;
	    public GameObject FailMessage;
		public GameObject Currency;
		public GameObject loding_list;

		public static GetAchievement instance;

		//現在重试次数
		private int count = 1;


		void Awake ()
		{
				// Set intstance
				instance = this;
				
				// 实例化参照物独有的对象
				Instantiate (Currency, new Vector3 (0, 0, 30), transform.rotation);

		}
	
		// Use this for initialization
		void Start ()
		{

				DoSend (Success, Fail);

		}


		/**資料送信用*/
		public void DoSend (SuccessDel success, FailDel fail)
		{
				InterfacingParameter Parameter = new InterfacingParameter ();
				dns = Parameter.dns;
		
		// The saved value is stored encrypted with PlayerData.AESKey, so it is decrypted before
		// use; a missing key gives an empty string and goes straight to the list request.
		string savedData = PlayerPrefs.GetString("Goal", string.Empty);

		if(string.IsNullOrEmpty(savedData)){
			savedData = string.Empty;
		}else{
			savedData = AES256Coder.AES256Decrypt(PlayerData.AESKey, savedData);
		}

		if(!string.IsNullOrEmpty(savedData))
		{
			// Only one comma is trimmed at each end: ",G1,G2," becomes "G1,G2" before it is sent
			// as goalCode.
			if(savedData.StartsWith(","))
				savedData = savedData.Substring(1);
				
			if(savedData.EndsWith(","))
				savedData = savedData.Substring(0,savedData.Length-1);
			
			Debug.Log(savedData+"-------");
			
			StartCoroutine (SendAchievement (success, fail, dns + "welrotor4/goal_got.do?method=doInsertMobile", GameLoader.instance.fbForm.id, savedData));
		}else{
			StartCoroutine (Send (success, fail, dns + "welrotor4/goal_list.do?method=doQueryMobile", GameLoader.instance.fbForm.id));	
		}
        }

	public IEnumerator SendAchievement (SuccessDel success, FailDel fail, string url, string fbOpenId, string goalCode)
		{
				//讀取動畫
			GameObject loding_list_PObj = (GameObject)Instantiate (loding_list, new Vector3 (0, 0, 20), Quaternion.identity);
			
				string key = "YOUR_GOAL_KEY";
			
				//リクエストパラメーターオブジェクトを作成
				WWWForm _wwwform = new WWWForm ();
				_wwwform.AddField ("fbOpenId", RS_AES.AES_EncryptStringFromString(fbOpenId, key));
				_wwwform.AddField ("goalCode", RS_AES.AES_EncryptStringFromString(goalCode, key));

				WWW _www = new WWW (url, _wwwform);
				yield return _www;
		
				if (_www.error == null) {
						print ("連線成功");
						Debug.Log ("return text1 = " + _www.text);
			
					// The reply is decrypted with AES256Coder rather than RS_AES and must read
					// exactly "success" for the pending codes to be cleared; any other reply goes
					// to fail undecrypted.
					string returnText = AES256Coder.AES256Decrypt(key, _www.text);
					if(returnText.Equals("success")){
						goalCode = string.Empty;
						// Saving the encrypted empty string means the next DoSend finds no pending
						// codes and only fetches the list.
						goalCode = AES256Coder.AES256Encrypt(PlayerData.AESKey, goalCode);
						PlayerPrefs.SetString("Goal", goalCode);
						StartCoroutine (Send (success, fail, dns + "welrotor4/goal_list.do?method=doQueryMobile", GameLoader.instance.fbForm.id));	
					}else{
						fail (_www.text);
					}

				} else {
						//接続に失敗した場合
						print ("連線失敗");
						Debug.LogError (_www.error);
						fail(_www.error);
				}

			//刪除讀取動畫
			Destroy (loding_list_PObj);
		}

		public IEnumerator Send (SuccessDel success, FailDel fail, string url, string fbOpenId)
		{
				//讀取動畫
			GameObject loding_list_PObj = (GameObject)Instantiate (loding_list, new Vector3 (0, 0, 20), Quaternion.identity);
			
			string key = "YOUR_GOAL_KEY";
			
				//リクエストパラメーターオブジェクトを作成
				WWWForm _wwwform = new WWWForm ();
				_wwwform.AddField ("fbOpenId", RS_AES.AES_EncryptStringFromString(fbOpenId, key));
				

				WWW _www = new WWW (url, _wwwform);
				yield return _www;
		
				if (_www.error == null) {
						print ("連線成功");
						Debug.Log ("return text1 = " + _www.text);
			
					// The raw reply is passed on, and Success decrypts it itself.
					success(_www.text);

				} else {
						//接続に失敗した場合
						print ("連線失敗");
						Debug.LogError (_www.error);
						fail(_www.error);
				}
			
			//刪除讀取動畫
			Destroy (loding_list_PObj);
		}


		/// <summary>
		/// 成功
		/// </summary>
		private void Success (string text)
		{
				//secretKey
				string key = "YOUR_GOAL_KEY";
			
				Debug.Log (RS_AES.AES_DecryptStringFromString(text, key));
				string Data = RS_AES.AES_DecryptStringFromString(text, key);
				//成就列表
				GetGoalList goals = JsonMapper.ToObject<GetGoalList> (Data);
				H_ScrollItemScript.goalList = goals.goalList;
  				H_ScrollItemScript.instance.GenerateObjects ();
		}

		/// <summary>
		/// 失敗
		/// </summary>
		private void Fail (string error)
		{
				Instantiate (FailMessage, new Vector3 (0, 0, 25), Quaternion.identity);
		}
}
