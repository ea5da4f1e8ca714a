/*
 * Posts login details to a server, encrypting each field with RS_AES under one key, and retries on
 * failure. DoLogin builds the address from InterfacingParameter's dns and starts the Login
 * coroutine. The shared count field tracks the attempt, so a failing request is tried three times
 * in total. After the third failure count returns to 1 and isLogin is set false.
 */
using UnityEngine;
using System.Collections;

public class FBLogin: MonoBehaviour {
	public bool isLogin = false;
    /// <summary>
    /// DoLogin caches this so that retries reuse the same base address.
    /// </summary>
    private string dns;
	/// <summary>
	/// Attempt number of the current login, 1 to 3. Success also resets it to 1.
	/// </summary>
	private int count = 1;

	public void DoLogin(string fbOpenId, string fbMail, string nickname, string fbPhotoUrl, string platform, string language, string ffbId)
	{
		InterfacingParameter i_p = new InterfacingParameter();
        dns = i_p.dns;
        StartCoroutine(Login(dns + "welrotor4/goal_got.do?method=doInsertMobile", fbOpenId, fbMail, nickname, fbPhotoUrl, platform, language, ffbId)); // 連線FB登入
	}

	void Awake()
	{
		this.isLogin = false;
	}

    IEnumerator Login(string url, string fbOpenId, string fbMail, string nickname, string fbPhotoUrl, string platform, string language, string ffbId)
    {
        string key = "YOUR_AES_KEY";
        WWWForm _wwwform = new WWWForm();
        // Each field is encrypted separately with the same key before it is added to the form.
        _wwwform.AddField("fbOpenId", RS_AES.AES_EncryptStringFromString(fbOpenId, key));
        _wwwform.AddField("fbMail", RS_AES.AES_EncryptStringFromString(fbMail, key));
        _wwwform.AddField("nickname", RS_AES.AES_EncryptStringFromString(nickname, key));
        _wwwform.AddField("fbPhotoUrl", RS_AES.AES_EncryptStringFromString(fbPhotoUrl, key));
        _wwwform.AddField("platform", RS_AES.AES_EncryptStringFromString(platform, key));
        _wwwform.AddField("language", RS_AES.AES_EncryptStringFromString(language, key));
        _wwwform.AddField("ffbId", RS_AES.AES_EncryptStringFromString(ffbId, key));
        WWW _www = new WWW(url, _wwwform);
        yield return _www;
        // Success depends only on error being null. The response text is logged but not parsed.
        if (_www.error == null)
        {
            print("連線成功");
            Debug.Log("return text1 = " + _www.text);
            count = 1;
        }
        else
        {
            print("連線失敗");
            Debug.LogError(_www.error);
            // Trace: failure 1 sets count 2 and retries, failure 2 sets count 3 and retries,
            // failure 3 gives up.
            if (count == 1)
            {
                count = 2;
                Debug.Log("連線失敗" + dns + "welrotor4/goal_got.do?method=doInsertMobile");
                StartCoroutine(Login(dns + "welrotor4/goal_got.do?method=doInsertMobile", fbOpenId, fbMail, nickname, fbPhotoUrl, platform, language, ffbId));
            }
            else if (count == 2)
            {
                count = 3;
                Debug.Log("連線失敗" + dns + "welrotor4/goal_got.do?method=doInsertMobile");
                StartCoroutine(Login(dns + "welrotor4/goal_got.do?method=doInsertMobile", fbOpenId, fbMail, nickname, fbPhotoUrl, platform, language, ffbId));
            }
            else if (count == 3)
            {
                count = 1;
                isLogin = false;
                Debug.Log("連線失敗");
            }
        }
    }
   
}
