/*
 * Runs a persistent loader object that signs the player in, downloads game data, goals, news and
 * friends, then opens the main scene or the new-player video, and afterwards serves save, news,
 * goal, bonus and alert calls. The startup is a chain in which each step starts the next only when
 * it succeeds: login, game data, goals, news, then new or loaded save, then friends for Facebook
 * users, then the scene. Each Start method checks connectivity, shows one loading overlay and runs
 * a coroutine. The coroutine waits up to a fixed number of seconds, and on failure removes the
 * overlay and shows a retry alert whose button calls that same Start method again. saveData,
 * goalList, newsList and fbForm are shared across these steps, so later steps depend on earlier
 * ones having filled them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using LitJson;
using ProtoBuf;
using System.IO;
using Facebook;

public class GameLoader : MonoBehaviour {

	/// <summary>
	/// Set in Start rather than Awake, so it stays null for other scripts until this object's Start
	/// has run.
	/// </summary>
	public static GameLoader instance { get; private set; } // 實體

	public GameObject loading;
	public GameObject retryAlert;
	public GameObject msgAlert;
	/// <summary>
	/// Base address for every server request; each request appends its own path to it.
	/// </summary>
	private string dns;

	/// <summary>
	/// Attempt counter for SubmitStageProgress: starts at 1, rises on each failed upload and goes
	/// back to 1 on success or once the third attempt fails.
	/// </summary>
	private int count = 1;

	public FacebookForm fbForm;
	public PlayerData saveData;
	public List<GoalData> goalList;
	public NewsList newsList;
	public List<FriendsListForm> friendsList;
	public CurrentStageData currentStage;

	private GameObject currentLoading;
	private GameObject alertObj;
	private MessageAlertScript mas;

	/// <summary>
	/// Filled from the third field of a successful login reply and then passed as the AES key to
	/// NewGame or LoadSave.
	/// </summary>
	private string saveKey;

	/// <summary>
	/// Compared with the second field of the login reply; any other value stops the startup and
	/// shows the update alert.
	/// </summary>
	private readonly int version = 1;
	public bool deleteQP;
	public bool debugMode;

	/// <summary>
	/// The value "new" makes the chain take the new-game path and end with the video pop-up; any
	/// other value loads the existing save and goes to B_Main.
	/// </summary>
	public string startState;
	private delegate void WELROTOR01FailDel(string error);
	private delegate void WELROTOR01SuccessDel(string text);

	/// <summary>
	/// DontDestroyOnLoad keeps this object and its loaded data alive across scene loads; the alert
	/// prefabs are loaded once here for all later alerts.
	/// </summary>
	void Awake () {
		print("GameLoader Awake");

		DontDestroyOnLoad(gameObject);

		dns = new InterfacingParameter().dns;
		retryAlert = Resources.Load<GameObject>("MessageAlert/retryAlert");
		msgAlert = Resources.Load<GameObject>("MessageAlert/messageAlert");
		saveData = null;
		// SetInit runs when the Facebook SDK has finished initialising and switches the component
		// on.
		FB.Init(SetInit,null);
	}

	// Use this for initialization
	void Start () {
		instance = this;
		print("GameLoader Start");
	}

	/// <summary>
	/// Saves only when the app goes to the background and a player AES key exists, so nothing is
	/// written before a save has been created or loaded. Any exception from saving is swallowed so
	/// that pausing never fails.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus){
		if(pauseStatus){
			try{
				if(!string.IsNullOrEmpty(PlayerData.AESKey)){
					SaveData();
				}
			}catch(Exception){
				
			}

		}
	}

	private void SetInit(){
		enabled = true; // "enabled" is a property inherited from MonoBehaviour
		print ("Facebook is Initialized");
	}
	
	/// <summary>
	/// Replaces saveData with a fresh save built from the key; the previous object is discarded
	/// without being saved.
	/// </summary>
	public void NewGame(string aesKey,string inviteCode){
		saveData = DataLoader.NewGame(aesKey, inviteCode);
	}

	public void LoadSave(string aesKey,string inviteCode){
		saveData = DataLoader.LoadSaveData(aesKey,inviteCode);
	}

	public void SaveData(){
		DataLoader.SaveData(saveData);
	}

	/// <summary>
	/// Entry point of the startup chain; with no connection it shows a retry alert that calls this
	/// method again.
	/// </summary>
	public void StartWELROTOR01(){
		if (haveInternet()) {
			ShowLoading();
			StartCoroutine(doWELROTOR01());			
		}
		else{
			NoConnectionAlert(StartWELROTOR01);
		}
	}

	/// <summary>
	/// Posts the player's identity to the login endpoint, with every field encrypted under the same
	/// fixed key string; guests send their id and empty strings for the other fields.
	/// </summary>
	IEnumerator doWELROTOR01(){
		string key = "LOGIN_AES_KEY";
		string url = dns+"welrotor4/member_login.do?method=doLoginMobile";
		// Stores the id in PlayerPrefs before the request, so it is kept even if the login fails.
		PlayerPrefs.SetString("openId",fbForm.id);
		WWWForm _wwwform = new WWWForm();
		
		if(fbForm.isFB)
		{			
			_wwwform.AddField("fbOpenId", RS_AES.AES_EncryptStringFromString(fbForm.id, key));
			_wwwform.AddField("fbMail", RS_AES.AES_EncryptStringFromString(fbForm.email, key));
			_wwwform.AddField("nickname", RS_AES.AES_EncryptStringFromString(fbForm.name, key));
			_wwwform.AddField("fbPhotoUrl", RS_AES.AES_EncryptStringFromString(fbForm.picture.Url, key));
			_wwwform.AddField("ffbId", RS_AES.AES_EncryptStringFromString(fbForm.friends.ffbId, key));
		}
		else{
			_wwwform.AddField("fbOpenId", RS_AES.AES_EncryptStringFromString(fbForm.id, key));
			_wwwform.AddField("fbMail", RS_AES.AES_EncryptStringFromString(string.Empty, key));
			_wwwform.AddField("nickname", RS_AES.AES_EncryptStringFromString(string.Empty, key));
			_wwwform.AddField("fbPhotoUrl", RS_AES.AES_EncryptStringFromString(string.Empty, key));
			_wwwform.AddField("ffbId", RS_AES.AES_EncryptStringFromString(string.Empty, key));			
		}
		
		_wwwform.AddField("platform",RS_AES.AES_EncryptStringFromString("android", key));
		_wwwform.AddField("language",RS_AES.AES_EncryptStringFromString(Application.systemLanguage.ToString(), key));

		WWW www = new WWW(url,_wwwform);

		float duration = 0.0f;
		int timeout = 15;
		// Polls once per frame and adds the frame time, so the timeout is measured in game time;
		// for example, at 60 fps the 15-second limit is reached after about 900 frames.
		while( (duration < timeout) && !www.isDone && (www.error == null) )
		{
			duration += Time.deltaTime; 
			yield return 0;
		}

		if(duration >= timeout) {
			print("Timeout");
			dismissLoading();
			TimeoutAlert(StartWELROTOR01);
			StopCoroutine(doWELROTOR01());
		}
		else if(www.error != null){
			print ("WELROTOR1 error =" + www.error + "\nSTATUS: " + (www.responseHeaders.ContainsKey("STATUS") ? www.responseHeaders["STATUS"] : string.Empty));		
			dismissLoading();
			TimeoutAlert(StartWELROTOR01);
			StopCoroutine(doWELROTOR01());
		}
		else{
			// The reply is split on commas: field 0 is the login status, field 1 the required
			// version and field 2 the save key, and each field is decrypted on its own with the
			// login key.
			string[] answer = www.text.Split(",".ToCharArray());
			// A status other than 1 is treated as a locked account; the chain stops and the alert
			// has no retry button.
			if(int.Parse(RS_AES.AES_DecryptStringFromString(answer[0],key)) == 1){
				print ("Login Success");
				if(int.Parse(RS_AES.AES_DecryptStringFromString(answer[1],key)) == version){
					saveKey = RS_AES.AES_DecryptStringFromString(answer[2],key);
					print("WELROTOR1 Finished");				
					// The cached news list is read from disk here, before LoadNewsList later
					// merges the server news into it.
					GetNewsList();
					StartJsonDownload();
					StopCoroutine(doWELROTOR01());
				}
				else{
					dismissLoading();
					VersionCheckAlert();
				}
			}
			else{
				dismissLoading();
				AccountLockAlert();			
			}
		}
	}

	/// <summary>
	/// Second step of the chain, reached only after a successful login; the retry alert calls this
	/// step again rather than restarting the login.
	/// </summary>
	public void StartJsonDownload(){
		if (haveInternet()) {
			ShowLoading();
			StartCoroutine(LoadJsonData());			
		}
		else{
			NoConnectionAlert(StartJsonDownload);
		}
	}

	IEnumerator LoadJsonData(){
		WWW www = new WWW("http://game.customer.example/game4/welrotor2game4_value_0911.txt");
		
		float duration = 0.0f;
		int timeout = 10;
		while( (duration < timeout) && !www.isDone && (www.error == null) )
		{
			duration += Time.deltaTime; 
			yield return 0;
		}
		
		// A timeout and a server error are handled alike here, and both keep the loading overlay
		// state consistent by removing it before the retry alert.
		if(www.error != null || duration >= timeout) {
			print("GameData 連線失敗:" + www.error);
			dismissLoading();
			TimeoutAlert(StartJsonDownload);
			StopCoroutine(LoadJsonData());
		} 
		else {
			print("JsonDataLoaded");				
			// The downloaded JSON is passed to Generator as the game's data tables before the goal
			// download starts.
			GameData result = JsonMapper.ToObject<GameData>(www.text);
			Generator.SetGameData(result);
			StartGoalDownload();
			StopCoroutine(LoadJsonData());
		}
	}

	public void StartGoalDownload(){
		if (haveInternet()) {
			ShowLoading();
			StartCoroutine(LoadGoalJson());
		}
		else{
			NoConnectionAlert(StartGoalDownload);
		}
	}

	/// <summary>
	/// Sends the player id encrypted under the goal key; the reply body is also encrypted with that
	/// key and is decrypted before parsing.
	/// </summary>
	IEnumerator LoadGoalJson(){
		string key = "GOAL_AES_KEY";
		WWWForm form = new WWWForm();
		form.AddField("fbOpenId", AES256Coder.AES256Encrypt(key,fbForm.id));
		WWW www = new WWW(dns+"welrotor4/goal_list.do?method=doQueryMobile", form);

		float duration = 0.0f;
		int timeout = 10;
		while( (duration < timeout) && !www.isDone && (www.error == null) )
		{
			duration += Time.deltaTime; 
			yield return 0;
		}
		
		if(www.error != null || duration >= timeout) {
			print("Goal 連線失敗:" + www.error);
			dismissLoading();
			TimeoutAlert(StartGoalDownload);
			StopCoroutine(LoadGoalJson());
		} 
		else {
			print("GoalListLoaded");	
			// Replaces goalList with the server list, so goal statuses restart from the server's
			// values until checkGoalList applies the locally stored completions.
			goalList = JsonMapper.ToObject<GoalList>(AES256Coder.AES256Decrypt(key, www.text)).goalList;
			StartNewsDownload();
			StopCoroutine(LoadGoalJson());
		}
	}

	/// <summary>
	/// Marks as completed every goal whose code appears in the encrypted "Goal" preference. When
	/// the key is missing, the default is the encryption of an empty string, so decryption gives ""
	/// and nothing is marked.
	/// </summary>
	public void checkGoalList(){
		string result = PlayerPrefs.GetString("Goal",AES256Coder.AES256Encrypt(PlayerData.AESKey,string.Empty));
		result = AES256Coder.AES256Decrypt(PlayerData.AESKey,result);
		print(result);
		// GetGoalBonus always adds a comma before each code, so a stored ",goal03,goal04" splits
		// into "", "goal03" and "goal04"; the empty first entry is skipped below.
		if (result.Length > 0) {
			string[] goals = result.Split(",".ToCharArray());
			for(int i = 0; i < goals.Length; i++){
				print(goals[i]);
				if(goals[i].Length > 0){
					// Matching here is case-sensitive, while GetGoal ignores case; a code that is
					// not in goalList gives -1 and is left out.
					int index = goalList.FindIndex(FindGoal(goals[i]));
					if(index != -1){
						goalList[index].status = 1;
					}
				}
			}
		}
	}

	private Predicate<GoalData> FindGoal(string id){
		return delegate(GoalData obj) {
			return obj.goalCode == id;
		};
	}

	public void StartNewsDownload(){
		if (haveInternet()) {
			ShowLoading();
			StartCoroutine(LoadNewsList());
		}
		else{
			NoConnectionAlert(StartNewsDownload);
		}
	}

	/// <summary>
	/// Asks for news in "tw" when the system language name starts with Chinese, and in "en" for
	/// every other language.
	/// </summary>
	IEnumerator LoadNewsList(){
		string lang;
		if(Application.systemLanguage.ToString().StartsWith("Chinese"))
			lang = "tw";
		else
			lang = "en";
		WWW www = new WWW(dns+"welrotor4/got_news_list.do?method=doQueryMobile&language="+lang);
		
		float duration = 0.0f;
		int timeout = 10;
		while( (duration < timeout) && !www.isDone && (www.error == null) )
		{
			duration += Time.deltaTime; 
			yield return 0;
		}
		
		if(www.error != null || duration >= timeout) {
			print("News 連線失敗:" + www.error);
			dismissLoading();
			TimeoutAlert(StartNewsDownload);
			StopCoroutine(LoadNewsList());
		} 
		else {
			print("NewsListLoaded");	
			// UpdateNews merges the server entries into the list loaded from disk, and the merged
			// list is written back at once.
			NewsList result = JsonMapper.ToObject<NewsList>(www.text);
			newsList.UpdateNews(result.game4NewsList);
			SaveNewsList();
			// This is the point where the chain splits into the new-game or load-game path.
			if(startState == "new")
				doNewGame();
			else
				doLoadGame();
			StopCoroutine(LoadNewsList());
		}
	}

	public void StartFriendListDownload(){
		if (haveInternet()) {
			ShowLoading();
			StartCoroutine(LoadFriendsProgress());
		}
		else{
			NoConnectionAlert(StartFriendListDownload);
		}
	}

	/// <summary>
	/// Sends the id encrypted under the friend key and expects an encrypted JSON object whose
	/// "friendList" entry holds the friends; a reply without that key throws at the lookup.
	/// </summary>
	IEnumerator LoadFriendsProgress(){
		string url = dns + "welrotor4/friend_list.do?method=doQueryMobile";
		string key = "FRIEND_AES_KEY";
		WWWForm form = new WWWForm();
		form.AddField("fbOpenId", AES256Coder.AES256Encrypt(key,fbForm.id));
		WWW www = new WWW(url, form);
		
		float duration = 0.0f;
		int timeout = 10;
		while( (duration < timeout) && !www.isDone && (www.error == null) )
		{
			duration += Time.deltaTime; 
			yield return 0;
		}
		
		if(www.error != null || duration >= timeout) {
			print("FriendsList 連線失敗:" + www.error);
			dismissLoading();
			TimeoutAlert(StartFriendListDownload);
			StopCoroutine(LoadFriendsProgress());
		} 
		else {
			print("FriendsListLoaded");
			print(www.text);
			Dictionary<string, List<FriendsListForm>> result = JsonMapper.ToObject<Dictionary<string, List<FriendsListForm>>>(AES256Coder.AES256Decrypt(key, www.text));
			friendsList = result["friendList"];
			// Reached only on a successful friend download, so for Facebook users the scene change
			// waits until this step finishes.
			goMainScene();				
			StopCoroutine(LoadFriendsProgress());
		}
	}

	/// <summary>
	/// Posts the login fields plus the highest stage and the current team to the login endpoint. It
	/// runs alongside the startup chain, and a failure shows no alert.
	/// </summary>
	IEnumerator SubmitStageProgress(){
		string key = "LOGIN_AES_KEY";
		WWWForm _wwwform = new WWWForm();
		
		if(fbForm.isFB)
		{			
			_wwwform.AddField("fbOpenId", RS_AES.AES_EncryptStringFromString(fbForm.id, key));
			_wwwform.AddField("fbMail", RS_AES.AES_EncryptStringFromString(fbForm.email, key));
			_wwwform.AddField("nickname", RS_AES.AES_EncryptStringFromString(fbForm.name, key));
			_wwwform.AddField("fbPhotoUrl", RS_AES.AES_EncryptStringFromString(fbForm.picture.Url, key));
			_wwwform.AddField("ffbId", RS_AES.AES_EncryptStringFromString(fbForm.friends.ffbId, key));
		}
		else{
			_wwwform.AddField("fbOpenId", RS_AES.AES_EncryptStringFromString(fbForm.id, key));
			_wwwform.AddField("fbMail", RS_AES.AES_EncryptStringFromString(string.Empty, key));
			_wwwform.AddField("nickname", RS_AES.AES_EncryptStringFromString(string.Empty, key));
			_wwwform.AddField("fbPhotoUrl", RS_AES.AES_EncryptStringFromString(string.Empty, key));
			_wwwform.AddField("ffbId", RS_AES.AES_EncryptStringFromString(string.Empty, key));			
		}
		
		_wwwform.AddField("platform",RS_AES.AES_EncryptStringFromString("android", key));
		_wwwform.AddField("language",RS_AES.AES_EncryptStringFromString(Application.systemLanguage.ToString(), key));
		_wwwform.AddField("maxLv",RS_AES.AES_EncryptStringFromString(saveData.StageProgress.ToString(), key));
		Soldier[] party = saveData.GetParty();
		StringBuilder teamSet = new StringBuilder();
		// Skips empty slots and soldiers of type 0, and puts "#" only between entries. For
		// example, type 5 at level 3 followed by type 12 at level 10 gives "z005_lv03#z012_lv10".
		for(int i = 0; i < party.Length; i++){
			if(party[i] != null && party[i].SoldierType != 0){
				if(teamSet.Length != 0){
					teamSet.Append("#");
				}
				teamSet.Append("z" + party[i].SoldierType.ToString("000") + "_lv" + party[i].Level.ToString("00"));
			}
		}

		_wwwform.AddField("teamSet",RS_AES.AES_EncryptStringFromString(teamSet.ToString(), key));

		WWW www = new WWW(dns + "welrotor4/member_login.do?method=doLoginMobile",_wwwform);

		float duration = 0.0f;
		int timeout = 10;
		while( (duration < timeout) && !www.isDone && (www.error == null) )
		{
			duration += Time.deltaTime; 
			yield return 0;
		}
		
		// Silent retry with at most three attempts in all: the first failure raises count from 1
		// to 2, the second from 2 to 3, and the third failure resets it to 1 and gives up.
		if(www.error != null || duration >= timeout) {
			print("SubmitProgress 連線失敗:" + www.error);
			//重試最多三次
			if(count < 3){
				count++;
				StartCoroutine(SubmitStageProgress());
			}
			else{
				count = 1;
			}
		} 
		else {
			count = 1;
			print("Progress Uploaded");		
			StopCoroutine(SubmitStageProgress());
		}
	}

	/// <summary>
	/// Applies the locally completed goals to goalList before leaving. New players see the video
	/// pop-up with the loading overlay removed, while others keep the overlay during the async load
	/// of B_Main.
	/// </summary>
	private void goMainScene(){
		checkGoalList();
		print("Will go to B_Main");
		if(startState == "new"){
			dismissLoading();
			GameObject popUp = Resources.Load<GameObject>("X_Login/VideoAlert/videoAlert");
			popUp = (GameObject)Instantiate(popUp, new Vector3(0,0,5), Quaternion.identity);
		}
		else{
			Application.LoadLevelAsync("B_Main");
		}
	}

	public void doNewGame(){
		NewGame(saveKey,string.Empty);
		// Removes both news cache files for this id. The in-memory newsList, which LoadNewsList
		// has just saved, is kept and is written again on the next news change.
		if(System.IO.File.Exists(Application.persistentDataPath + "/" + fbForm.id + "newsList.txt")){
			System.IO.File.Delete(Application.persistentDataPath + "/" + fbForm.id + "newsList.txt");
		}
		if(System.IO.File.Exists(Application.persistentDataPath + "/" + fbForm.id + "newsList_bak.txt")){
			System.IO.File.Delete(Application.persistentDataPath + "/" + fbForm.id + "newsList_bak.txt");
		}
		// Only Facebook users download friends; guests go straight to the scene with a loading
		// overlay shown.
		if(fbForm.isFB){
			StartFriendListDownload();
		}
		else{
			ShowLoading();
			goMainScene();
		}
		// Starts the progress upload at once, in parallel with the friend download or the scene
		// change.
		StartCoroutine(SubmitStageProgress());
	}

	public void doLoadGame(){
		LoadSave(saveKey,string.Empty);
		if(fbForm.isFB){
			StartFriendListDownload();
		}
		else{
			ShowLoading();
			goMainScene();
		}
		StartCoroutine(SubmitStageProgress());
	}

	/// <summary>
	/// Creates at most one overlay; later calls do nothing while currentLoading still refers to a
	/// live object.
	/// </summary>
	public void ShowLoading(){
		if(currentLoading == null){
			currentLoading = (GameObject)Instantiate(loading, Vector3.zero, Quaternion.identity);
		}
	}

	/// <summary>
	/// Destroys every object tagged "loading", not only currentLoading, but only when
	/// currentLoading is set.
	/// </summary>
	public void dismissLoading(){
		if(currentLoading != null){
			GameObject[] loadings = GameObject.FindGameObjectsWithTag("loading");
			foreach(GameObject l in loadings){
				Destroy(l);
			}
		}
	}

	/// <summary>
	/// Charges for one finished or started stage: the cost of each used skill, the selected rune
	/// item, and one Onigiri, then saves.
	/// </summary>
	public void ConsumeInStage(List<int> used){
		for(int i = 0; i < used.Count; i++){
			// Each id in used must exist in skillCost; an id that is not there gives index -1 and
			// the list indexer throws before anything is saved.
			saveData.Coin -= currentStage.skillCost[currentStage.skillCost.FindIndex(FindSkill(used[i]))].cost;
		}
		if(currentStage.selectedRune != Item.None){
			saveData.UseItem((int)currentStage.selectedRune);
		}
		// Records the time the friend was used under "f" plus the relation id, as yyyyMMddHHmmss
		// text; relation id 0 is skipped.
		if(currentStage.selectedFriend != null && currentStage.selectedFriend.relationId != 0){
			string keyname = "f" + currentStage.selectedFriend.relationId;
			PlayerPrefs.SetString(keyname, DateTime.Now.ToString("yyyyMMddHHmmss"));
		}
		saveData.Onigiri -= 1;
		SaveData();
	}

	private Predicate<SkillTemplate> FindSkill(int id){
		return delegate(SkillTemplate obj) {
			return obj.id == id;
		};
	}

	/// <summary>
	/// True for a mobile data or local network connection and false when unreachable. This reports
	/// reachability only, so requests can still fail and fall into the timeout path.
	/// </summary>
	public static bool haveInternet(){
		if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) {
			return true;
		} else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// The retry alert's button runs the given action, which is the Start method that failed, so
	/// pressing it repeats only that step.
	/// </summary>
	public void NoConnectionAlert(RetryButtonScript.ButtonAction action){
		alertObj = (GameObject)Instantiate(retryAlert, new Vector3(0,0,1), Quaternion.identity);
		mas = alertObj.GetComponent<MessageAlertScript>();	
		mas.SetButtonAction(action);
		if(Application.systemLanguage.ToString().StartsWith("Chinese"))
			mas.text.text = "無網路! 請檢查您的網路連線狀態!";
		else
			mas.text.text = "Connection Fail ! Please check internet connection.";
	}

	public void TimeoutAlert(RetryButtonScript.ButtonAction action){
		alertObj = (GameObject)Instantiate(retryAlert, new Vector3(0,0,1), Quaternion.identity);
		mas = alertObj.GetComponent<MessageAlertScript>();
		mas.SetButtonAction(action);
		if(Application.systemLanguage.ToString().StartsWith("Chinese"))
			mas.text.text = "連線失敗! 請稍後再試!";
		else
			mas.text.text = "Connection Timeout ! Try Again Later.";
	}

	/// <summary>
	/// Uses the plain message prefab with no retry action, so the startup stops here.
	/// </summary>
	public void VersionCheckAlert(){
		alertObj = (GameObject)Instantiate(msgAlert, new Vector3(0,0,1), Quaternion.identity);
		mas = alertObj.GetComponent<MessageAlertScript>();	
		if(Application.systemLanguage.ToString().StartsWith("Chinese"))
			mas.text.text = "請即刻更新版本，以繼續進行遊戲。";
		else
			mas.text.text = "The New version is available. Please update Now .";
	}

	public void AccountLockAlert(){
		alertObj = (GameObject)Instantiate(msgAlert, new Vector3(0,0,1), Quaternion.identity);
		mas = alertObj.GetComponent<MessageAlertScript>();			
		if(Application.systemLanguage.ToString().StartsWith("Chinese"))
			mas.text.text = "您的帳號已被鎖定，請詳洽維運人員。";
		else
			mas.text.text = "Your account is blocked.";
	}

	/// <summary>
	/// Type 0 is bronze coin, 1 is T coin and 2 is Onigiri; any other type returns before an alert
	/// is created.
	/// </summary>
	public void CostNotEnough(int type){
		string msg;
		if(Application.systemLanguage.ToString().StartsWith("Chinese")){
			switch(type){
			case 0:
				msg = "您的銅幣不足..";
				break;
			case 1:
				msg = "您的T幣不足..";
				break;
			case 2:
				msg = "您的飯糰不足..";
				break;
			default:
				return;
			}
		}
		else{
			switch(type){
			case 0:
				msg = "Bronze Coin is not enough..";
				break;
			case 1:
				msg = "T coin is not enough..";
				break;
			case 2:
				msg = "Onigiri is not enough..";
				break;
			default:
				return;
			}
		}
		alertObj = (GameObject)Instantiate(msgAlert, new Vector3(0,0,1), Quaternion.identity);
		mas = alertObj.GetComponent<MessageAlertScript>();			
		mas.text.text = msg;
	}

	/// <summary>
	/// Picks one droppable news item at random; Random.Range with integers excludes the upper
	/// bound, so the index is always 0 to Count-1. Returns 0 when none can drop.
	/// </summary>
	public int GetDropNews(){
		List<NewsForm> drops = newsList.GetDropNews();
		if(drops.Count > 0){
			return drops[UnityEngine.Random.Range(0,drops.Count)].newsId;
		}
		return 0;
	}	

	public void SetNewsDropped(int pk){	
		newsList.setDropped(pk);
		SaveNewsList();
	}

	public void SetNewsReaded(int pk){
		newsList.setReaded(pk);
		SaveNewsList();
	}

	public void SetNewsUrlOK(int pk){
		newsList.setUrled(pk);
		SaveNewsList();
	}

	public void SetNewsPostFB(int pk){
		newsList.setPostFB(pk);
		SaveNewsList();
	}

	public NewsForm GetNewsInfo(int pk){
		return newsList.GetNewsInfo(pk);
	}

	/// <summary>
	/// Every news state change ends here, so the file always reflects the latest flags.
	/// </summary>
	private void SaveNewsList(){
		string path = Application.persistentDataPath + "/" + fbForm.id + "newsList.txt";
		print("Test"+fbForm.id);
		// FileMode.Create truncates an existing file, and the backup is then overwritten by a copy
		// of the new file, so both files hold the same list after a successful save.
		Stream s = File.Open(path,FileMode.Create);
		Serializer.Serialize(s,newsList);
		s.Close();
		
		string newpath = Application.persistentDataPath + "/" + fbForm.id + "newsList_bak.txt";
		File.Copy(path,newpath,true);
		print("bak File Saved");
	}

	/// <summary>
	/// Must run after fbForm is set, since the file name includes the player id; doWELROTOR01 calls
	/// it only after a successful login.
	/// </summary>
	private void GetNewsList(){
		string path = Application.persistentDataPath + "/" + fbForm.id + "newsList.txt";
		FileInfo newsFile = new FileInfo(path);
		if(newsFile.Exists){
			try{
			using(Stream s = File.Open(path,FileMode.OpenOrCreate)){
				newsList = Serializer.Deserialize<NewsList>(s);
			}
			}catch(Exception e){
				// The main file exists but could not be read, so the backup is read instead; if
				// that also fails, the exception reaches the login coroutine.
				print(e.StackTrace);
				print("Load bak File");
				string oldpath = Application.persistentDataPath + "/" + fbForm.id + "newsList_bak.txt";
				print("Back File Path : " + oldpath);
				using(Stream s = File.Open(oldpath,FileMode.OpenOrCreate)){
					newsList = Serializer.Deserialize<NewsList>(s);
				}
			}
		}
		else{
			// The backup is only consulted when the main file exists; with no main file the list
			// starts empty.
			newsList = new NewsList();
		}
	}

	/// <summary>
	/// Shows the rate prompt at most once every seven days until "Rated" is set to non-zero.
	/// </summary>
	public void checkRateBonus(){
		if(PlayerPrefs.GetInt("Rated",0) == 0){
			string last = PlayerPrefs.GetString("lastLoginR","20120101");
			print("Last LoginR: " + last);
			DateTime lastDate = DateTime.ParseExact(last,"yyyyMMdd",null);
			DateTime today = System.DateTime.Now;

			// Compares whole days: if the prompt was last shown on day D, the result is 0 on D+7
			// and negative after that, and both show the prompt again.
			DateTime sevenDayAfterLast = lastDate.AddDays(7);

			int res = DateTime.Compare(sevenDayAfterLast.Date,today.Date);
			if(res <= 0){
				PlayerPrefs.SetString("lastLoginR",today.ToString("yyyyMMdd"));	
				GameObject rateAlert = Resources.Load<GameObject>("X_Login/RateAlert/RateAlert");
				rateAlert = (GameObject)Instantiate(rateAlert, new Vector3(0,0,10), Quaternion.identity);
				AlertStack.instance.PushAlertIn(rateAlert);
			}
			else if(res > 0){
				print("Rate Bonus Not Show");
				return;
			}
		}
	}

	/// <summary>
	/// For Facebook users only, shows the holiday bonus at most once per calendar day within a
	/// fixed range of days, and does nothing outside that range.
	/// </summary>
	public void checkNewYearBonus(){
			if(fbForm.isFB){
				string last = PlayerPrefs.GetString("newYearBonus","20120101");
				DateTime lastDate = DateTime.ParseExact(last,"yyyyMMdd",null);
				DateTime today = System.DateTime.Now.Date;
				print("Year : " + today.Year + " , Month : " + today.Month + " , Day : " + today.Day );
				if(today.Year == 2015 && today.Month == 2 && (today.Day >=18 && today.Day <= 24)){
					// The stored date is the last day the bonus was shown, so a strictly earlier
					// date means it has not yet been shown today.
					int res = DateTime.Compare(lastDate.Date,today.Date);
					if(res < 0){
						PlayerPrefs.SetString("newYearBonus",today.ToString("yyyyMMdd"));
						GameObject newYearAlert = Resources.Load<GameObject>("X_Login/NewYearBonus/NewYearBonusAlert");
						newYearAlert = (GameObject)Instantiate(newYearAlert, new Vector3(0,0,5), Quaternion.identity);
						AlertStack.instance.PushAlertIn(newYearAlert);
					}
					else{
						print("New Year Bonus Not Show");
						return;
					}
				}
			}
	}
		
	/// <summary>
	/// Tracks consecutive daily logins in "loginCount" and pays T coins. A login on the day after
	/// the last one extends the streak, a gap of two or more days resets it to 1, and another login
	/// on the same day returns with no bonus.
	/// </summary>
	public void checkLoginBonus(){
		string last = PlayerPrefs.GetString("lastLogin","20120101");
		print("Last Login: " + last);
		DateTime lastDate = DateTime.ParseExact(last,"yyyyMMdd",null);
		DateTime today = System.DateTime.Now;

		DateTime dayAfterLast = lastDate.AddDays(1);
		
		// Compares formatted day strings, so the time of day does not matter; when the dates are
		// equal the compare below can only be negative or positive.
		if(dayAfterLast.ToString("yyyyMMdd") == today.ToString("yyyyMMdd")){
			int count = PlayerPrefs.GetInt("loginCount",0);
			int goalCount = PlayerPrefs.GetInt("loginGoal",0);
			count ++;
			goalCount ++;
			PlayerPrefs.SetInt("loginCount",count);
			PlayerPrefs.SetString("lastLogin",today.ToString("yyyyMMdd"));
		}
		else{
			int res = DateTime.Compare(dayAfterLast.Date,today.Date);
			if(res < 0){
				PlayerPrefs.SetString("lastLogin",today.ToString("yyyyMMdd"));
				PlayerPrefs.SetInt("loginCount",1);
			}
			else if(res > 0){
				print("Login Bonus Not Handle");
				return;
			}
		}

		// A first run parses the default date, takes the reset branch, and so reaches this point
		// with a count of 1.
		int loginCount = PlayerPrefs.GetInt("loginCount",0);
		if(loginCount > 0){
			// Maps the streak onto a seven-day cycle: counts 1 to 7 give days 1 to 7, 8 gives 1
			// again, and 14 gives 7.
			int bonusDay = (loginCount - 1) % 7 + 1;
			GameObject loginPop = Resources.Load<GameObject>("LoginBonusAlert/loginBonusAlert");
			loginPop = (GameObject)Instantiate(loginPop, new Vector3(0,0,10), Quaternion.identity);
			
			LoginBonusAlertScript lbas = loginPop.GetComponent<LoginBonusAlertScript>();
			lbas.setBonus(bonusDay);
			
			AlertStack.instance.PushAlertIn(loginPop);

			// Day 7 of each cycle pays 3 T coins and every other day pays 1; the save is written
			// right after.
			if(bonusDay == 7){
				saveData.TCoin += 3;
			}
			else if(bonusDay > 0 && bonusDay < 7){
				saveData.TCoin += 1;
			}

			SaveData();
		}
		else{
			print("Login Count is Error");
		}
	}

	/// <summary>
	/// Awards the login goals only when the streak is exactly 7 or exactly 30; GetInt without a
	/// default returns 0 for a missing key.
	/// </summary>
	public void CheckLoginGoal(){
		int loginCount = PlayerPrefs.GetInt("loginCount");
		if(loginCount == 7){
			GetGoalBonus("goal03",true);
		}
		else if(loginCount == 30){
			GetGoalBonus("goal04",true);
		}
	}

	/// <summary>
	/// Returns true only when a known goal was still open (status 0) and has now been completed.
	/// Unknown codes and goals that are already done return false and change nothing.
	/// </summary>
	public bool GetGoalBonus(string goalcode,bool showAlert){
		int index = goalList.FindIndex(GetGoal(goalcode));
		if(index == -1){
			return false;
		}
		if(goalList[index].status == 0){
			string result = PlayerPrefs.GetString("Goal",AES256Coder.AES256Encrypt(PlayerData.AESKey,string.Empty));
			result = AES256Coder.AES256Decrypt(PlayerData.AESKey,result);
			// Appends ",code" to the decrypted list and encrypts it again, which is why the stored
			// list starts with a comma.
			result += ",";
			result += goalcode;
			result = AES256Coder.AES256Encrypt(PlayerData.AESKey,result);
			PlayerPrefs.SetString("Goal",result);
			goalList[index].status = 1;
			if(showAlert){
				GameObject goalAlertPrefab = Resources.Load<GameObject>("BonusAlert/bonusAlert");
				goalAlertPrefab = (GameObject)Instantiate(goalAlertPrefab, new Vector3(0,0,5), Quaternion.identity);
				GoalAlertScript gas = goalAlertPrefab.GetComponent<GoalAlertScript>();
				string lang = Application.systemLanguage.ToString();
				if(lang.StartsWith("Chinese")){
					gas.setText(goalList[index].goalContentTc);
				}
				else{
					gas.setText(goalList[index].goalContentEn);
				}
				// The alert is created inactive and handed to AlertStack, which holds it together
				// with the other queued pop-ups.
				goalAlertPrefab.SetActive(false);
				AlertStack.instance.PushAlertIn(goalAlertPrefab);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// The code must exist in goalList; otherwise FindIndex gives -1 and the indexer throws.
	/// </summary>
	public string GetGoalString(string goalcode){
		string lang = Application.systemLanguage.ToString();
		if(lang.StartsWith("Chinese")){
			return goalList[goalList.FindIndex(GetGoal(goalcode))].goalContentTc;
		}
		else{
			return goalList[goalList.FindIndex(GetGoal(goalcode))].goalContentEn;
		}
	}

	/// <summary>
	/// Case-insensitive, unlike FindGoal, so "GOAL03" and "goal03" both match here.
	/// </summary>
	private Predicate<GoalData> GetGoal(string code){
		return delegate(GoalData obj) {
			return obj.goalCode.ToLower() == code.ToLower();
		};
	}

	/// <summary>
	/// Runs only when Generator's switch is on and the user is logged in to Facebook, and sends one
	/// Graph API likes query per fan page id.
	/// </summary>
	public void CheckFBFansBonus(){
		if(Generator.fbFansSwitch && FB.IsLoggedIn){
			print("Can Check User Likes");
			string[] fanPageIds = {"454545138015272"};
			for(int i = 0; i < fanPageIds.Length; i ++){
				FB.API("me/likes?target_id=" + fanPageIds[i], Facebook.HttpMethod.GET, LikeCallback);
			}
		}
	}

	/// <summary>
	/// An error result or an empty data list gives no bonus. Otherwise the first returned page id
	/// is checked against the save so each page pays only once.
	/// </summary>
	private void LikeCallback(FBResult result){
		print (result.Text);
		if(result.Error != null){
			return;
		}
		CatchUserLike cul = JsonMapper.ToObject<CatchUserLike>(result.Text);
		if(cul.data.Count > 0){
			string id = cul.data[0]["id"].ToString();
			// The id is stored in the save before the switch, so even an id the switch does not
			// know is marked as finished and returns without an alert.
			if(!saveData.CheckFanPageFinished(id)){
				saveData.SetFanPageId(id);
				int bonus = 0;
				switch(id){
				case "454545138015272":
				{
					bonus = 5;
					B_Coin_Control.instance.setT_Coin(bonus);		
				}
					break;
				default:
					return;
				}

				GameObject loginPop = Resources.Load<GameObject>("LoginBonusAlert/loginBonusAlert");
				loginPop = (GameObject)Instantiate(loginPop, new Vector3(0,0,5), Quaternion.identity);

				LoginBonusAlertScript lbas = loginPop.GetComponent<LoginBonusAlertScript>();
				lbas.setFanPageBonus(bonus);

				AlertStack.instance.PushAlertIn(loginPop);
			}
		}
	}

	/// <summary>
	/// Stores the login type as given, with no check on its value.
	/// </summary>
	public void SetLoginType(string type){
		PlayerPrefs.SetString("loginType",type);
	}
}
