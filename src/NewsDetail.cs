/*
 * Shows one news item opened from a treasure and pays its three rewards: reading, opening the link
 * and sharing to Facebook. Awake publishes the instance so reward rows can fetch their sprites.
 * Start then loads the news by treasure id and sets up the read, go and share rows. Each reward is
 * paid by award type (1 tCoin, 2 money, 3 onigiri), recorded in GameLoader and saved; the row is
 * then marked received and an analytics event is logged. TreasureBox.Close removes the panel
 * through DestroySelf.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class NewsDetail : MonoBehaviour {

	public static NewsDetail instance{get;private set;}
	public Treasure treasure;
	public Sprite onigiri;
	public Sprite tCoin;
	public Sprite bCoin;
	public NewsBonusButton read;
	public NewsBonusButton go;
	public NewsBonusButton share;
	public Text title;
	public Text content;
	public Animator clockAnimator;
	public GameObject message;
	
	private NewsForm news;

	
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		clockAnimator.SetBool("readed",treasure.isRead);
		news = GameLoader.instance.GetNewsInfo(treasure.id);
		title.text = news.newsTitle;
		content.text = news.newsContent;
		read.Setup(news.newsRdAwardType,news.newsRdAwardValue,news.newsRdFinish);
		go.Setup(news.newsUrlAwardType,news.newsUrlAwardValue,news.newsUrlFinish);
		share.Setup(news.newsFbAwardType,news.newsFbAwardValue,news.newsFbFinish);
	}
	
	public void RdClick()
	{
		// The read reward is guarded by treasure.isRead rather than newsRdFinish. After paying,
		// the list reloads without animation so the cell shows the read sprite.
		if(!treasure.isRead)
		{
            if (news.newsRdAwardType == 2) {
				B_Coin_Control.instance.setMoney (news.newsRdAwardValue);
			} else if (news.newsRdAwardType == 1) {
				B_Coin_Control.instance.setT_Coin (news.newsRdAwardValue);
			} else if (news.newsRdAwardType == 3) {
				B_Coin_Control.instance.setOnigiri (news.newsRdAwardValue);
                
			}

			treasure.isRead = true;
			GameLoader.instance.saveData.UpdateTreasureState (treasure);
			GameLoader.instance.SetNewsReaded (news.newsId);
			GameLoader.instance.SaveData ();
			TreasureList.instance.ReloadTreasuresWithAnimation (false);
		}
		GameLoader.instance.SetNewsReaded(news.newsId);
		read.received.SetActive(true);
		GoogleAnalyticsV3.instance.LogEvent(new EventHitBuilder().SetEventCategory("Treasue Event").SetEventAction("read_amount"));
	}
	
	public void ShareClick()
	{
		// Without a Facebook login, only the prompt prefab appears; nothing is paid or shared.
		if(GameLoader.instance.fbForm.isFB)
		{
			if(!news.newsFbFinish)
			{
                if (news.newsFbAwardType == 2)
                {
					B_Coin_Control.instance.setMoney (news.newsFbAwardValue);
				}
                else if (news.newsFbAwardType == 1)
                {
					B_Coin_Control.instance.setT_Coin (news.newsFbAwardValue);
				}
                else if (news.newsFbAwardType == 3)
                {
					B_Coin_Control.instance.setOnigiri (news.newsFbAwardValue);
					
				}
				
				GameLoader.instance.SetNewsPostFB(news.newsId);
				GameLoader.instance.SaveData();
				
				// The share count is stored encrypted in PlayerPrefs. A value that fails to
				// decrypt or parse restarts the count at 0.
				string share_num = PlayerPrefs.GetString("ShareCount", null);
		 		int count = 0;
				if(share_num != null)
				{
					try{
                        count = int.Parse (DecrypTime(share_num));
					}catch(Exception)
					{
						count = 0;
					}
					
				}
				count++;
				if(count >= 100)
				{
					GameLoader.instance.GetGoalBonus("goal09",true); //分享100次成就
				}
				PlayerPrefs.SetString("ShareCount",EncrypTime(count.ToString()));

			}
			// The feed is posted on every logged-in click, including after the reward was already
			// paid.
			string url = news.newsUrl;
			FB.Feed("", url, news.newsTitle, "", news.newsContent, "", "", "", "", "", null, LogCallback);
			share.received.SetActive(true);
			GoogleAnalyticsV3.instance.LogEvent(new EventHitBuilder().SetEventCategory("Treasue Event").SetEventAction("fb_forward_amount"));
		}
		else
		{
			//傳出提示窗
			Instantiate (message, new Vector3 (0, 0, 10), Quaternion.identity);
		}
	}
	
	public void LinkClick()
	{
		if(!news.newsUrlFinish)
		{
            if (news.newsUrlAwardType == 2) {
				B_Coin_Control.instance.setMoney (news.newsUrlAwardValue);
			} else if (news.newsUrlAwardType == 1) {
				B_Coin_Control.instance.setT_Coin (news.newsUrlAwardValue);
			} else if (news.newsUrlAwardType == 3) {
				B_Coin_Control.instance.setOnigiri (news.newsUrlAwardValue);
				
			}
			GameLoader.instance.SetNewsUrlOK(news.newsId);
			GameLoader.instance.SaveData();
		}
		go.received.SetActive(true);
		GoogleAnalyticsV3.instance.LogEvent(new EventHitBuilder().SetEventCategory("Treasue Event").SetEventAction("goto_amount"));
		Application.OpenURL(news.newsUrl);
	}

    void LogCallback(FBResult response)
    {
        Debug.Log(response.Text);
    }
    /// <summary>
    /// EncrypTime and DecrypTime wrap AES256Coder with PlayerData.AESKey for the stored share
    /// count.
    /// </summary>
    private string EncrypTime(string text)
    {
        return AES256Coder.AES256Encrypt(PlayerData.AESKey, text);
    }
    private string DecrypTime(string text)
    {
        return AES256Coder.AES256Decrypt(PlayerData.AESKey, text);
    }
	
	public void DestroySelf()
	{
		Destroy(gameObject);
	}
}
