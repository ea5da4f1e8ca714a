/*
 * Posts an invite record to the server. DoLogin builds the URL from InterfacingParameter and
 * starts the Login coroutine, which sends fbOpenId and guestId encrypted with RS_AES and logs the
 * decrypted reply. On failure the coroutine restarts itself and uses the count field as an attempt
 * counter, so it makes three attempts in all before it clears isLogin and stops.
 */
using UnityEngine;
using System.Collections;
using LitJson;

/// <summary>
/// FB_Friend
/// </summary>
public class FB_Friend : MonoBehaviour
{
		/// <summary>
		/// Cut flag of connecting 連線振旗變數
		/// </summary>
		public bool isLogin;
		
		/// <summary>
		/// The DNS.
		/// </summary>
		private string dns;
		
		//現在重試次數
		private int count = 1;
		
		/// <summary>
		/// ログイン送信
		/// </summary>
		/// <param name="fbOpenId">FB open identifier.</param>
		/// <param name="guestId">Guest identifier.</param>
		public void DoLogin (string fbOpenId, string guestId)
		{
				InterfacingParameter Parameter = new InterfacingParameter ();
				dns = Parameter.dns;
				
				// Both arguments are replaced with fixed values here, so what callers pass is not
				// what gets sent.
				fbOpenId = "25879685";
				guestId = "12345678,45678901,12378945,45612378,78912305";
				
				StartCoroutine (Login (dns + "welrotor4/friend_invite.do?method=doInsertMobile", fbOpenId, guestId));
		}

		// Use this for initialization
		void Awake ()
		{
				//変数を初期化します。
				isLogin = false;
		}
		
		// Use this for initialization
		void Start ()
		{

				DoLogin (string.Empty, string.Empty);

		}

	
		/// <summary>
		/// リクエストの送信
		/// </summary>
		/// <returns>The login.</returns>
		/// <param name="url">網址.</param>
		IEnumerator Login (string url, string fbOpenId, string guestId)
		{
				
		
				string key = "YOUR_INVITE_KEY";
				
			
				
				//リクエストパラメーターオブジェクトを作成
				WWWForm _wwwform = new WWWForm ();
				_wwwform.AddField ("fbOpenId", RS_AES.AES_EncryptStringFromString(fbOpenId, key));
				_wwwform.AddField ("guestId", RS_AES.AES_EncryptStringFromString(guestId, key));

				WWW _www = new WWW (url, _wwwform);
				yield return _www;
		
				if (_www.error == null) {
						print ("連線成功4");
						Debug.Log ("return text1 = " + _www.text  + " , " + RS_AES.AES_DecryptStringFromString(_www.text, key));

				} else {
						//接続に失敗した場合
						print ("連線失敗");
						Debug.LogError (_www.error);
						
						// count goes from 1 to 2 and from 2 to 3, and each step starts a retry; at
						// 3 it resets to 1 and gives up. Retries reuse the dns stored by DoLogin,
						// so DoLogin must have run first.
						if (count == 1) {
								count = 2;
								Debug.Log ("連線失敗" + dns + "welrotor4/friend_invite.do?method=doInsertMobile");
								StartCoroutine (Login (dns + "welrotor4/friend_invite.do?method=doInsertMobile", fbOpenId, guestId));
						} else if (count == 2) {
								count = 3;
								Debug.Log ("連線失敗" + dns + "welrotor4/friend_invite.do?method=doInsertMobile");
								StartCoroutine (Login (dns + "welrotor4/friend_invite.do?method=doInsertMobile", fbOpenId, guestId));
						} else if (count == 3) {
								count = 1;
								isLogin = false;
								Debug.Log ("連線失敗");
						}

					
				}
		}
}
