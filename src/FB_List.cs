/*
 * Requests the invite list for a user id. DoLogin builds the URL and starts Login, which posts the
 * id encrypted with RS_AES. A successful reply is split on commas, and each piece is decrypted and
 * logged separately. A failure restarts the coroutine, for three attempts in all, after which
 * isLogin is cleared.
 */
using UnityEngine;
using System.Collections;
using LitJson;

/// <summary>
/// FB_List
/// </summary>
public class FB_List : MonoBehaviour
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
		/// <param name="uId">User identifier.</param>
		public void DoLogin (string uId)
		{
				InterfacingParameter Parameter = new InterfacingParameter ();
				dns = Parameter.dns;

				// The uId argument is overwritten with a fixed value before the request starts.
				uId = "25879685";
				
				StartCoroutine (Login (dns + "welrotor4/invite_list.do?method=doQueryMobile", uId));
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

				DoLogin (string.Empty);

		}

	
		/// <summary>
		/// リクエストの送信
		/// </summary>
		/// <returns>The login.</returns>
		/// <param name="url">網址.</param>
		IEnumerator Login (string url, string uId)
		{
		
				string key = "YOUR_INVITE_KEY";
				
				//リクエストパラメーターオブジェクトを作成
				WWWForm _wwwform = new WWWForm ();
				_wwwform.AddField ("uId", RS_AES.AES_EncryptStringFromString(uId, key));

				WWW _www = new WWW (url, _wwwform);
				yield return _www;
		
				if (_www.error == null) {
						print ("連線成功5");
						Debug.Log ("return text1 = " + _www.text);

						// Each comma-separated entry is its own ciphertext, so the reply is split
						// before decrypting; a reply without commas yields one entry.
						string[] texts = _www.text.Split(new char[]{','});
						for(int i = 0; i < texts.Length; i++){
						Debug.Log (  " , " + RS_AES.AES_DecryptStringFromString(texts[i], key));
					    }
				} else {
						//接続に失敗した場合
						print ("連線失敗");
						Debug.LogError (_www.error);
						
						// The count field steps from 1 to 2 to 3 across retries and returns to 1
						// after the third failure; retries rebuild the URL from dns, which DoLogin
						// sets.
						if (count == 1) {
								count = 2;
								Debug.Log ("連線失敗" + dns + "welrotor4/invite_list.do?method=doQueryMobile");
								StartCoroutine (Login (dns + "welrotor4/invite_list.do?method=doQueryMobile", uId));
						} else if (count == 2) {
								count = 3;
								Debug.Log ("連線失敗" + dns + "welrotor4/invite_list.do?method=doQueryMobile");
								StartCoroutine (Login (dns + "welrotor4/invite_list.do?method=doQueryMobile", uId));
						} else if (count == 3) {
								count = 1;
								isLogin = false;
								Debug.Log ("連線失敗");
						}

					
				}
		}
}
