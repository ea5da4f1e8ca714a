/*
 * Sends a login request with fixed form values, each encrypted with RS_AES, and reports through
 * delegates. Start calls the request on this object with handlers that print each decrypted
 * comma-separated piece of a reply, or the error. Failures retry the same URL until the third one,
 * and only that one reaches the fail delegate.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Launch 啟動
/// </summary>
public class WELROTOR01 : MonoBehaviour
{
		public delegate void WELROTOR01SuccessDel (string text);

		public delegate void WELROTOR01FailDel (string error);
		
		public static WELROTOR01 instance;




		//設定連線重試計數
		private int count = 1;

		void Awake ()
		{
				// Set intstance
				instance = this;
		}
	
		// Use this for initialization
		void Start ()
		{

				// instance is assigned in Awake, which Unity runs before Start, so this calls the
				// method on this same object.
				instance.welrotor01Request (WELROTOR01Success, WELROTOR01Fail);
		}

		/// <summary>
		/// 成功
		/// </summary>
		private void WELROTOR01Success (string  text)
		{
				// The reply is a comma-separated list, and each piece is decrypted on its own.
				string[] arrayStr = text.Split (",".ToCharArray ());
				foreach (string mes in arrayStr) {
						print ("str = " + RS_AES.AES_DecryptStringFromString (mes, ""));
				}
		}
	
		private void WELROTOR01Fail (string error)
		{
				print ("error =" + error);
		}


		/// <summary>
		/// パブリック変数を宣言し、送信依頼
		/// </summary>
		public void welrotor01Request (WELROTOR01SuccessDel successDel, WELROTOR01FailDel failDel)
		{
				StartCoroutine (requestUrl ("http://192.168.0.117:8080/welrotor4/member_login.do?method=doLoginMobile", successDel, failDel));
		}

		private IEnumerator requestUrl (string url, WELROTOR01SuccessDel successDel, WELROTOR01FailDel failDel)
		{
				string key = "YOUR_LOGIN_KEY";
				
				WWWForm _wwwform = new WWWForm ();
				_wwwform.AddField ("fbOpenId",   RS_AES.AES_EncryptStringFromString("sampleTestID", key	));
				_wwwform.AddField ("fbMail", 		   RS_AES.AES_EncryptStringFromString("myEmail", key));
				_wwwform.AddField ("nickname",   RS_AES.AES_EncryptStringFromString("可以打中文嗎", key));
				_wwwform.AddField ("fbPhotoUrl", RS_AES.AES_EncryptStringFromString("fbPhotoUrlRRRRRRR", key));
				_wwwform.AddField ("platform",   RS_AES.AES_EncryptStringFromString("ios", key));
				_wwwform.AddField ("language",   RS_AES.AES_EncryptStringFromString("english", key));
				_wwwform.AddField ("ffbId",      RS_AES.AES_EncryptStringFromString(string.Empty, key));

				WWW _www = new WWW (url, _wwwform);
				yield return _www;
		
				if (_www.error == null) {
						//call delegate function
						successDel (_www.text);
				

				} else {
						print (count + ".連線失敗:" + _www.error);
			
						// count 1 becomes 2 and 2 becomes 3, each starting another attempt; at 3
						// it resets to 1 and failDel receives the last error.
						switch (count) {
						case 1:
								
								
								count = 2;
								StartCoroutine (requestUrl ("http://192.168.0.117:8080/welrotor4/member_login.do?method=doLoginMobile", successDel, failDel));
								break;
						case 2:
								count = 3;
								StartCoroutine (requestUrl ("http://192.168.0.117:8080/welrotor4/member_login.do?method=doLoginMobile", successDel, failDel));
								break;
						case 3:
				
								count = 1;
								failDel (_www.error);
								break;
						}
				}
		}
}
