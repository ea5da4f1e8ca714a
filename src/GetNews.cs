/*
 * DoSend posts an empty form to the goal endpoint built from InterfacingParameter and logs the
 * reply. A failed request restarts the coroutine up to twice more, and a success resets count, so
 * every later DoSend starts with the full three attempts.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// GetNews
/// </summary>
public class GetNews : MonoBehaviour
{

		//api網站
		private  string dns;
	
		//現在重试次数
		private int count = 1;

		/**資料送信用*/
		public void DoSend ()
		{
				InterfacingParameter Parameter = new InterfacingParameter ();
				dns = Parameter.dns;
				
				StartCoroutine (Send (dns + "welrotor4/goal_got.do?method=doInsertMobile"));
		}

	
		/// <summary>
		/// リクエストの送信
		/// </summary>
		/// <returns>The send.</returns>
		/// <param name="url">網址.</param>
		IEnumerator Send (string url)
		{
				string key = "YOUR_GOAL_KEY";
				
				//リクエストパラメーターオブジェクトを作成
				WWWForm _wwwform = new WWWForm ();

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
            
								StartCoroutine (Send (dns + "welrotor4/goal_got.do?method=doInsertMobile"));
								break;
						case 2:
								//第三次重試
								count = 3;
								Debug.Log ("連線失敗\u200B" + dns + "welrotor4/goal_got.do?method=doInsertMobile");
								StartCoroutine (Send (dns + "welrotor4/goal_got.do?method=doInsertMobile"));
								break;
						case 3:
								count = 1;
              
								Debug.Log ("連線失敗");
								break;
						}
				}
		}


	
	
	
}
