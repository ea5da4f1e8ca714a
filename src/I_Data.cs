/*
 * Loads a Facebook player's friend list and received-gift list from a web service, claims and
 * sends gifts, and sends app invites through the Facebook SDK. Each network coroutine shows a
 * loading object, posts AES-encrypted form fields, polls for up to ten seconds of frame time and
 * then decrypts the reply. On an error or a timeout it stores a step code in retryNum and shows
 * the failure object. Buttons must set giftId, sendId and destroy_Obj on the shared instance
 * before they start a coroutine. A successful friend load leads into the gift load, and the invite
 * step keeps excludeIdsStr for its later callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using LitJson;

public class I_Data : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so other scripts reach the most recently awakened I_Data through this
	/// field.
	/// </summary>
	public static I_Data instance;

	[HideInInspector]
	public List<FriendsListForm> friendsList;
	[HideInInspector]
	public List<GiftListForm> giftList;
	[HideInInspector]
	public bool isLoding;

	public GameObject loding_list;
	public GameObject lodind_fail;
	public GameObject successMessage;

	[HideInInspector]
	public GameObject gift_image;
	[HideInInspector]
	public GameObject destroy_Obj;

	[HideInInspector]
	public int giftId;
	[HideInInspector]
	public int sendId;

	/// <summary>
	/// Records which step failed: 1 friend list, 2 gift list, 3 claiming a gift, 4 sending a gift,
	/// 5 either invite step.
	/// </summary>
	[HideInInspector]
	public int retryNum;
	/// <summary>
	/// Set to 1 only after the server accepts the invite list; nothing here resets it.
	/// </summary>
	[HideInInspector]
	public int successNum;

	/// <summary>
	/// I_InviteFriend_CountText reads this value in its Start, so it is set before the success
	/// message is created.
	/// </summary>
	[HideInInspector]
	public int inviteFriend_Count;

	void Awake () {
		instance = this;
	}

	void Start () {
		StartCoroutine (LoadFriendsProgress());
	}

	public void CallLoadFriendsProgress(){
		StartCoroutine (LoadFriendsProgress());
	}

	public IEnumerator LoadFriendsProgress(){

		print("LoadFriendsProgress");

		isLoding = true;
		// Created before the isFB check and destroyed at the end, so it is removed after a
		// success, a failure, or when no request is made.
		GameObject loding_list_PObj = Instantiate(loding_list, new Vector3(0f,0f,20f), Quaternion.identity) as GameObject;

		// If the player is not logged in to Facebook, nothing is requested and only the loading
		// object is removed.
		if(GameLoader.instance.fbForm.isFB){
			InterfacingParameter dns = new InterfacingParameter();

			string fbId = GameLoader.instance.fbForm.id;

			string url = dns.dns + "welrotor4/friend_list.do?method=doQueryMobile";
			string key = "<GIFT_AES_KEY>";

			WWWForm form = new WWWForm();
			form.AddField("fbOpenId", AES256Coder.AES256Encrypt(key,fbId));
			WWW www = new WWW(url,form);

			float duration = 0.0f;
			float timeout = 10.0f;
			// The loop ends when the download finishes, reports an error, or the summed deltaTime
			// reaches 10 s. At 60 fps that is about 600 frames.
			while (!www.isDone && duration < timeout && www.error == null)
			{
				duration += Time.deltaTime;
				yield return 0; // continue on next frame
			}

			if (www.error != null || duration >= timeout)
			{
				print("FriendsList 連線失敗:" + www.error);
				retryNum = 1;
				Instantiate(lodind_fail, new Vector3(0f,0f,20f), Quaternion.identity);
			}
			else
			{
				// The reply is decrypted with the same key and read as a map of lists. The list
				// under "friendList" is used, and a missing key throws.
				Dictionary<string,List<FriendsListForm>> result = JsonMapper.ToObject<Dictionary<string,List<FriendsListForm>>>(AES256Coder.AES256Decrypt(key,www.text));
				friendsList = result["friendList"];
				Debug.Log("friendsList = " + friendsList.Count);

				// SendGiftProgress reads GameLoader's copy and indexes it by sendId, so the two
				// lists must stay in the same order.
				GameLoader.instance.friendsList = friendsList;

				I_Sent_ScrollItemScript.instance.GenerateObjects();
				// The gift list is fetched only after a successful friend load, and it creates its
				// own loading object.
				StartCoroutine (LoadGiftProgress());
			}
		}

		isLoding = false;
		Destroy(loding_list_PObj);
	}

	public void CallLoadGiftProgress(){
		StartCoroutine (LoadGiftProgress());
	}
	
	public IEnumerator LoadGiftProgress(){

		print("LoadGiftProgress");

		GameObject loding_list_PObj = Instantiate(loding_list, new Vector3(0f,0f,20f), Quaternion.identity) as GameObject;

		if(GameLoader.instance.fbForm.isFB){
			InterfacingParameter dns = new InterfacingParameter();

			string fbId = GameLoader.instance.fbForm.id;

			string url = dns.dns + "welrotor4/my_gift_list.do?method=doQueryMobile";
			string key = "<GIFT_AES_KEY>";

			print("fbId = " + fbId + ",url = " + url);

			WWWForm form = new WWWForm();
			form.AddField("fbOpenId", AES256Coder.AES256Encrypt(key,fbId));
			WWW www = new WWW(url,form);
			
			float duration = 0.0f;
			float timeout = 10.0f;
			while (!www.isDone && duration < timeout && www.error == null)
			{
				duration += Time.deltaTime;
				print("duration = " + duration);
				yield return 0; // continue on next frame
			}
			
			print("yield return");

			if (www.error != null || duration >= timeout)
			{
				print("FriendsList 連線失敗:" + www.error);
				retryNum = 2;
				Instantiate(lodind_fail, new Vector3(0f,0f,20f), Quaternion.identity);
			}
			else
			{
				print(AES256Coder.AES256Decrypt(key,www.text));

				Dictionary<string,List<GiftListForm>> result = JsonMapper.ToObject<Dictionary<string,List<GiftListForm>>>(AES256Coder.AES256Decrypt(key,www.text));
				// I_Get_ScrollItemScript.GenerateObjects reads this field, so it must be assigned
				// before the call below.
				giftList = result["giftList"];

				I_Get_ScrollItemScript.instance.GenerateObjects();
			}
		}

		Destroy(loding_list_PObj);
	}

	public void CallGetGiftProgress(){
		StartCoroutine (GetGiftProgress());
	}
	
	/// <summary>
	/// Unlike the list loads, this step does not check isFB. It posts the giftId that I_GetGift_But
	/// stored just before starting it.
	/// </summary>
	public IEnumerator GetGiftProgress(){
		print("GetGiftProgress");
		
		GameObject loding_list_PObj = Instantiate(loding_list, new Vector3(0f,0f,20f), Quaternion.identity) as GameObject;

		InterfacingParameter dns = new InterfacingParameter();
		string url = dns.dns + "welrotor4/gift_got.do?method=doQueryMobile";
		string key = "<GIFT_AES_KEY>";

		Debug.Log("url = "+url);
		
		WWWForm form = new WWWForm();
		form.AddField("giftId", AES256Coder.AES256Encrypt(key,giftId.ToString()));
		WWW www = new WWW(url,form);
		
		float duration = 0.0f;
		float timeout = 10.0f;
		while (!www.isDone && duration < timeout && www.error == null)
		{
			duration += Time.deltaTime;
			yield return 0; // continue on next frame
		}
		
		if (www.error != null || duration >= timeout)
		{
			print("FriendsList 連線失敗:" + www.error);
			retryNum = 3;
			Instantiate(lodind_fail, new Vector3(0f,0f,20f), Quaternion.identity);
		}
		else
		{
			string returnText = AES256Coder.AES256Decrypt(key,www.text);
			print(returnText);
			
			// Only the exact decrypted text "success" counts. Any other reply is shown as a
			// failure with retryNum 3.
			if(returnText.Equals("success")){

				// The reward is granted, and the row and its image are removed, only after the
				// server confirms the claim.
				B_Coin_Control.instance.setOnigiri(1); 

				Destroy(destroy_Obj);
				Destroy(gift_image);
			}else{
				retryNum = 3;
				Instantiate(lodind_fail, new Vector3(0f,0f,20f), Quaternion.identity);
			}
		}


		Destroy(loding_list_PObj);
	}
	
	public void CallSendGiftProgress(){
		StartCoroutine (SendGiftProgress());
	}
	
	public IEnumerator SendGiftProgress(){
		
		print("SendGiftProgress");
		
		GameObject loding_list_PObj = Instantiate(loding_list, new Vector3(0f,0f,20f), Quaternion.identity) as GameObject;

		InterfacingParameter dns = new InterfacingParameter();

		List<FriendsListForm> friendsList = GameLoader.instance.friendsList;
		// sendId is a row index set by I_Gift_But from the row's FormNum. The relationId of that
		// friend is what gets posted.
		int relationId = friendsList[sendId].relationId;

		string url = dns.dns + "welrotor4/gift_sent.do?method=doInsertMobile";
		string key = "<GIFT_AES_KEY>";
		
		WWWForm form = new WWWForm();
		form.AddField("relationId", AES256Coder.AES256Encrypt(key,relationId.ToString()));
		WWW www = new WWW(url,form);
		
		float duration = 0.0f;
		float timeout = 10.0f;
		while (!www.isDone && duration < timeout && www.error == null)
		{
			duration += Time.deltaTime;
			yield return 0; // continue on next frame
		}
		
		if (www.error != null || duration >= timeout)
		{
			print("FriendsList 連線失敗:" + www.error);
			retryNum = 4;
			Instantiate(lodind_fail, new Vector3(0f,0f,20f), Quaternion.identity);
		}
		else
		{
			string returnText = AES256Coder.AES256Decrypt(key,www.text);
			print(returnText);
			
			if(returnText.Equals("success")){

				Destroy(destroy_Obj);
				// The local send counter advances only after the server confirms the gift.
				SendGiftCount();

			}else{
				retryNum = 4;
				Instantiate(lodind_fail, new Vector3(0f,0f,20f), Quaternion.identity);
			}
		}

		
		Destroy(loding_list_PObj);
	}

	/// <summary>
	/// Keeps an encrypted running count of sent gifts in PlayerPrefs. A missing value starts at 0,
	/// and so does one that cannot be decrypted or parsed. Because the tests use &gt;=, every later
	/// send calls GetGoalBonus again for each goal already reached. For example, a stored 9 becomes
	/// 10 and triggers goal25; 30 triggers goal25 and goal26.
	/// </summary>
	void SendGiftCount(){

		// With a null default, a missing key skips the parse and the count starts from 0.
		string sCount = PlayerPrefs.GetString("SendGiftCount",null);
		int SendGiftCount = 0;

		if(sCount != null) {
			try{
				SendGiftCount = int.Parse(DecrypTime(sCount));
			}catch(System.Exception){
				SendGiftCount = 0;
			}	
		}

		SendGiftCount += 1;

		if(SendGiftCount >= 10){
			GameLoader.instance.GetGoalBonus("goal25",true);
		}
		
		if(SendGiftCount >= 30){
			GameLoader.instance.GetGoalBonus("goal26",true);
		}
		
		if(SendGiftCount >= 50){
			GameLoader.instance.GetGoalBonus("goal27",true);
		}

		PlayerPrefs.SetString("SendGiftCount",EncrypTime(SendGiftCount.ToString()));
	}

	public void CallGetInviteProgress(){
		StartCoroutine (GetInviteProgress());
	}
	
	public IEnumerator GetInviteProgress(){
		
		print("GetInviteProgress");
		
		GameObject loding_list_PObj = Instantiate(loding_list, new Vector3(0f,0f,20f), Quaternion.identity) as GameObject;
		
		if(GameLoader.instance.fbForm.isFB){
			InterfacingParameter dns = new InterfacingParameter();
			
			string fbId = GameLoader.instance.fbForm.id;
			
			string url = dns.dns + "welrotor4/invite_list.do?method=doQueryMobile";
			// Invite requests use a different key from the gift requests.
			string key = "<INVITE_AES_KEY>";
			
			WWWForm form = new WWWForm();
			form.AddField("uId", AES256Coder.AES256Encrypt(key,fbId));
			WWW www = new WWW(url,form);
			
			float duration = 0.0f;
			float timeout = 10.0f;
			while (!www.isDone && duration < timeout && www.error == null)
			{
				duration += Time.deltaTime;
				yield return 0; // continue on next frame
			}

			if (www.error != null || duration >= timeout)
			{
				print("FriendsList 連線失敗:" + www.error);
				retryNum = 5;
				Instantiate(lodind_fail, new Vector3(0f,0f,20f), Quaternion.identity);
			}
			else
			{
				string returnText = AES256Coder.AES256Decrypt(key,www.text);
				Debug.Log("returnText = " + returnText);

				string friendIds = GameLoader.instance.fbForm.friends.ffbId;

				// The server's id list is joined with the player's friend ids so both sets are
				// excluded from the dialog. For example, "a,b" plus "c" splits into ["a","b","c"].
				returnText = returnText + "," + friendIds;

				Debug.Log("returnText = " + returnText);

				string language = Application.systemLanguage.ToString();

				string messageStr = string.Empty;
				string titleStr = string.Empty;

				if(language.StartsWith("Chinese"))
				{ 
					messageStr = "遊戲官網：http://game.example/welrotor4/app_refer.do?method=doReferMobile";
					titleStr = "熊熊谷遭入侵! 快來拯救喔熊的家!"; 
				}else{
					messageStr = "Offical web Site：http://game.example/welrotor4/app_refer.do?method=doReferMobile";
					titleStr = "Saving OhBear Right Now !";
				}

				string[] toIds = null;

				// Stored in a field because RequestCallback runs later and checks recipients
				// against it.
				excludeIdsStr = returnText.Split(',');

				// The coroutine does not wait for the dialog; it goes on to remove the loading
				// object, and RequestCallback handles the result.
				FB.AppRequest(
					message: messageStr,
					to: toIds,
					filters: null,
					excludeIds: excludeIdsStr,
					maxRecipients: null,
					data: null,
					title : titleStr,
					callback: RequestCallback
					);

			}
		}
		Destroy(loding_list_PObj);
	}

	/// <summary>
	/// Builds a comma-terminated list of recipients that are not in excludeIdsStr, then adds their
	/// count to the stored InviteCount, which unlocks goals 22 to 24 at 10, 30 and 50. For example,
	/// with to = [x, y] and y excluded, guestIds is "x," and inviteCount is 1.
	/// </summary>
	private void RequestCallback(FBResult result)
	{
		string guestIds = string.Empty;
		int inviteCount =0;

		InviteForm resultForm = JsonMapper.ToObject<InviteForm>(result.Text);
		Debug.Log("appRequestCallback = " + result.Text);

		
		// A cancelled or failed request has no recipient list.
		if(resultForm != null && resultForm.to != null && resultForm.to.Count > 0){

			for(int i = 0;i < resultForm.to.Count;i++){
				bool excluded = false;
				for(int j = 0;j < excludeIdsStr.Length;j++){
					if(resultForm.to[i].Equals(excludeIdsStr[j])){
						excluded = true;
						break;
					}
				}
				if(!excluded){
					guestIds = guestIds + resultForm.to[i] + ",";
					inviteCount += 1;
				}
			}

			string sCount = PlayerPrefs.GetString("InviteCount",null);
			int inviteNum = 0;

			if(sCount != null) {
				try{
					inviteNum = int.Parse(DecrypTime(sCount));
				}catch(System.Exception){
					inviteNum = 0;
				}	
			}

			inviteNum += inviteCount;
			
			if(inviteNum >= 10){
				GameLoader.instance.GetGoalBonus("goal22",true);
			}
			
			if(inviteNum >= 30){
				GameLoader.instance.GetGoalBonus("goal23",true);
			}
			
			if(inviteNum >= 50){
				GameLoader.instance.GetGoalBonus("goal24",true);
			}
			
			PlayerPrefs.SetString("InviteCount",EncrypTime(inviteNum.ToString()));

			// This starts even when every recipient was excluded (count 0). SendInviteProgress
			// then posts the empty list and gives no reward.
			StartCoroutine (SendInviteProgress(guestIds,inviteCount));
			Debug.Log("appRequestCallback = " + result.Text + "," + guestIds);
		}
	}

	/// <summary>
	/// The field names match the "request" and "to" keys that JsonMapper reads from the dialog
	/// result.
	/// </summary>
	public class InviteForm{
		public string request;
		public List<string> to;
	}

	private string[] excludeIdsStr;
	
	private IEnumerator SendInviteProgress(string guestId,int count){
		
		print("SendInviteProgress");
		
		GameObject loding_list_PObj = Instantiate(loding_list, new Vector3(0f,0f,20f), Quaternion.identity) as GameObject;
		
		if(GameLoader.instance.fbForm.isFB){
			InterfacingParameter dns = new InterfacingParameter();
			
			string fbId = GameLoader.instance.fbForm.id;
			
			string url = dns.dns + "welrotor4/friend_invite.do?method=doInsertMobile";
			string key = "<INVITE_AES_KEY>";
			
			WWWForm form = new WWWForm();
			form.AddField("fbOpenId", AES256Coder.AES256Encrypt(key,fbId));
			form.AddField("guestId", AES256Coder.AES256Encrypt(key,guestId));
			WWW www = new WWW(url,form);
			
			float duration = 0.0f;
			float timeout = 10.0f;
			while (!www.isDone && duration < timeout && www.error == null)
			{
				duration += Time.deltaTime;
				yield return 0; // continue on next frame
			}
			
			if (www.error != null || duration >= timeout)
			{
				print("FriendsList 連線失敗:" + www.error);
				retryNum = 5;
				Instantiate(lodind_fail, new Vector3(0f,0f,20f), Quaternion.identity);
			}
			else
			{
				string returnText = AES256Coder.AES256Decrypt(key,www.text);
				print(returnText);

				if(returnText.Equals("success")){

					successNum = 1;

					// The reward equals the number of new invitees; nothing is shown when none
					// were added.
					if(count > 0){
						inviteFriend_Count = count;
						Instantiate(successMessage, new Vector3(0f,0f,20f), Quaternion.identity);
						B_Coin_Control.instance.setOnigiri(count); 
					}
					
				}else{
					retryNum = 5;
					Instantiate(lodind_fail, new Vector3(0f,0f,20f), Quaternion.identity);
				}
			}
		}
		
		Destroy(loding_list_PObj);
	}

	/// <summary>
	/// Local PlayerPrefs counters use PlayerData.AESKey rather than the request keys.
	/// </summary>
	private string EncrypTime(string text){
		return AES256Coder.AES256Encrypt(PlayerData.AESKey,text);
	}
	
	private string DecrypTime(string text){
		return AES256Coder.AES256Decrypt(PlayerData.AESKey,text);
	}
}
