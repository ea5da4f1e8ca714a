/*
 * DoSend posts an id and one goal code, each encrypted with RS_AES, to the goal endpoint and logs
 * the reply. A failure restarts the coroutine with the same arguments, for three attempts in all,
 * and a success resets count for the next call.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// SendAchievement
/// </summary>
public class SendAchievement : MonoBehaviour
{

		//api網站
		private	 string dns;
	
		//現在重试次数
		private int count = 1;

		/**
		 * @送出成就
		 * fbOpenId   必須 fb id
		 * goalCode   必須 成就代號
		 * */
		public void DoSend (string fbOpenId, string goalCode)
		{
				InterfacingParameter Parameter = new InterfacingParameter ();
				// dns is kept in a field because the retries rebuild the URL from it.
				dns = Parameter.dns;
				
				StartCoroutine (Send (dns+ "welrotor4/goal_got.do?method=doInsertMobile", fbOpenId, goalCode));
		}

	
		/// <summary>
		/// リクエストの送信
		/// </summary>
		/// <returns>The send.</returns>
		/// <param name="url">網址.</param>
		IEnumerator Send (string url, string fbOpenId, string goalCode)
		{
				string key = "YOUR_GOAL_KEY";
				
				//リクエストパラメーターオブジェクトを作成
				WWWForm _wwwform = new WWWForm ();
				_wwwform.AddField ("fbOpenId", 	 RS_AES.AES_EncryptStringFromString(fbOpenId, key));
				_wwwform.AddField ("goalCode",   RS_AES.AES_EncryptStringFromString(goalCode, key));

				WWW _www = new WWW (url, _wwwform);
				yield return _www;
		
				if (_www.error == null) {
						print ("連線成功");
						Debug.Log ("return text1 = " + _www.text);
						count = 1;

				} else {
						//接続に失敗した場合
						print ("連線失敗");
						Debug.LogError (_www.error);
						
						//重試最多三次
						switch (count) {
						case 1:
								//第二次重試
								count = 2;
								Debug.Log ("連線失敗\u200B" + dns + "welrotor4/goal_got.do?method=doInsertMobile");
								StartCoroutine (Send (dns + "welrotor4/goal_got.do?method=doInsertMobile", fbOpenId, goalCode));
								break;
						case 2:
								//第三次重試
								count = 3;
								Debug.Log ("連線失敗" + dns + "welrotor4/goal_got.do?method=doInsertMobile");
								StartCoroutine (Send (dns + "welrotor4/goal_got.do?method=doInsertMobile", fbOpenId, goalCode));
								break;
						case 3:
								count = 1;
								Debug.Log ("連線失敗");
								break;
						}
				}
		}
	
	
	
}
