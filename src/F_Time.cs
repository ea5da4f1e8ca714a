/*
 * Drives the news panel for F_Data.treasure: it fetches its NewsForm, writes the title and content
 * into TextMesh objects, and runs a once-per-second countdown that keeps the read, forward and
 * share buttons greyed until it ends. After that, a press in Update and a release in OnGUI over a
 * button grant that button's award once through B_Coin_Control, record it in GameLoader and save.
 * Then the matching cover is moved. Forward also opens the news URL, and share posts a feed
 * through FB when fbForm.isFB is set.
 */
using UnityEngine;
using System;
using System.Text;

public class F_Time : MonoBehaviour
{
    /// <summary>
    /// Seconds left on the countdown; it runs down to -1, and each tick that finds it below zero
    /// unlocks the buttons.
    /// </summary>
    private int lastSeconds = 0;
    /// <summary>
    /// Digit sprites indexed by value; only 0 to 9 are ever drawn.
    /// </summary>
    public Sprite[] numTexture = new Sprite[10];
    public GameObject f_time_num;
    public GameObject time_anim;
    public GameObject message;
    /// <summary>
    /// Gate for Update, set once the countdown has run out.
    /// </summary>
    public bool canClick;
    public GameObject f_read_but;
    public GameObject f_forword_but;
    public GameObject f_share_but;

    /// <summary>
    /// Armed by a press over a live button and cleared by the next MouseUp in OnGUI, so an action
    /// needs both press and release.
    /// </summary>
    private bool isTouch;
    private AudioSource yesAudioSource;
    private AudioClip _yesMus;

    public GameObject text_title;
    public GameObject text1;

    public GameObject read_num;
    public GameObject forword_num;
    public GameObject share_num;

    Treasure treasure;
    NewsForm news;
    /// <summary>
    /// Snapshot of the finish flags taken in Start; of the three, only isRead steers the countdown.
    /// </summary>
    bool isRead;
    bool isForWord;
    bool isShare;

    // Use this for initialization
    void Start()
    {
        

        treasure = F_Data.treasure;
        news = GameLoader.instance.GetNewsInfo(treasure.id);
        isRead = news.newsRdFinish;
        isForWord = news.newsUrlFinish;
        isShare = news.newsFbFinish;

        // Not read yet: the buttons are looked up by name, dimmed to half grey, and a 10-second
        // countdown starts. The tick at 0 s sees 10 and draws nothing, ticks at 1 s to 10 s draw 9
        // down to 0, and the tick at 11 s unlocks clicks.
        if (!isRead)
        {
            f_read_but = GameObject.Find("f_read_but");
            f_read_but.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f);
            f_forword_but = GameObject.Find("f_forword_but");
            f_forword_but.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f);
            f_share_but = GameObject.Find("f_share_but");
            f_share_but.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f);
            lastSeconds = 10;
            InvokeRepeating("upDataLastSeconds", 0f, 1f);
        }
        else
        {
            // Already read: the first tick draws 0 and the next one unlocks, so the buttons open
            // after about a second. Here the button fields keep whatever they held before Start.
            lastSeconds = 0;
            InvokeRepeating("upDataLastSeconds", 0f, 1f);
            // Only the first Animator on time_anim is played.
            Animator[] anim = time_anim.GetComponents<Animator>();
            anim[0].Play("f_time_standby");
        }
        // The press sound gets its own AudioSource, added at runtime with playOnAwake off, so it
        // sounds only when Update plays it.
        _yesMus = Resources.Load("sound_but_yes") as AudioClip;
        yesAudioSource = this.gameObject.AddComponent<AudioSource>();
        yesAudioSource.clip = _yesMus;
        yesAudioSource.playOnAwake = false;

        treasure = F_Data.treasure;
        // Award numbers, title and content are filled only for treasure type 2; other types keep
        // what the scene already shows.
        if (treasure.type == 2)
        {
            read_num = GameObject.Find("f_read_num");
            forword_num = GameObject.Find("f_forword_num");
            share_num = GameObject.Find("f_share_num");
            // Each button's award amount goes to the IntForImage on its number object.
            read_num.GetComponent<IntForImage>().value = news.newsRdAwardValue;
            forword_num.GetComponent<IntForImage>().value = news.newsUrlAwardValue;
            share_num.GetComponent<IntForImage>().value = news.newsFbAwardValue;

            String title = news.newsTitle;
            TextMesh title_text = (TextMesh)text_title.transform.GetComponent(typeof(TextMesh));
            // Titles over 28 characters are cut to 28 plus "...", so a 40-character title becomes
            // 31 characters.
            if (title.Length > 28)
            {
                title = title.Substring(0, 28);
                title = title + "...";
            }
            title_text.text = title;

            String text = news.newsContent;
            Debug.Log("text.l = " + text.Length);
            TextMesh text_text = (TextMesh)text1.transform.GetComponent(typeof(TextMesh));
            string Lan = Application.systemLanguage.ToString();
            // Chinese system languages get fixed lines of 33 characters. Each insert position
            // counts the newlines already added, so inserts at 33, 67, 101 and 135 each begin a
            // new 33-character line.
            if (Lan.StartsWith("Chinese"))
            {
                
               
                // Under 34 characters fits on one line. For example, an 80-character text falls in
                // the under-102 case and becomes lines of 33, 33 and 14.
                if (text.Length < 34)
                {

                }
                else if (text.Length < 67)
                {
                    text = text.Insert(33, "\n");
                }
                else if (text.Length < 102)
                {
                    text = text.Insert(33, "\n");
                    text = text.Insert(67, "\n");
                }
                else if (text.Length < 137)
                {
                    text = text.Insert(33, "\n");
                    text = text.Insert(67, "\n");
                    text = text.Insert(101, "\n");
                }
                else if (text.Length < 172)
                {
                    text = text.Insert(33, "\n");
                    text = text.Insert(67, "\n");
                    text = text.Insert(101, "\n");
                    text = text.Insert(135, "\n");
                }
                else
                {
                    // For 172 characters or more, the text is cut to 160 plus "...". That gives
                    // four lines of 33 and a fifth of 28 characters followed by "...".
                    text = text.Substring(0, 160);
                    text = text + "...";
                    text = text.Insert(33, "\n");
                    text = text.Insert(67, "\n");
                    text = text.Insert(101, "\n");
                    text = text.Insert(135, "\n");
                }
                text_text.text = text;

            }
            else
            {
                // Other languages wrap at word boundaries, with line limits near 67, 133, 199 and
                // 265 characters of builder length; a fifth line runs to 320 and then ends in "...".
                string[] strArr = text.Split(' ');
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < strArr.Length; i++)
                {
                    // The inserted newlines are not part of the text.
                    if (sb.ToString().Replace("\n", "").Length + strArr[i].Length <= text.Length)
                    {
                        // Bands are tested on the builder length, which includes the trailing
                        // spaces and the newlines already added. After each word, a newline is
                        // added if the next word would pass the current band's limit, which pushes
                        // that word into the next band.
                        if (sb.Length + strArr[i].Length < 67)
                        {
                            sb.Append(strArr[i]).Append(" ");
                            if (i + 1 < strArr.Length && sb.Length + strArr[i + 1].Length > 67)
                            {
                                sb.Append("\n");
                            }
                        }
                        else if (sb.Length + strArr[i].Length < 133)
                        {
                            sb.Append(strArr[i]).Append(" ");
                            if (i + 1 < strArr.Length && sb.Length + strArr[i + 1].Length > 133)
                            {
                                sb.Append("\n");
                            }
                        }
                        else if (sb.Length + strArr[i].Length < 199)
                        {
                            sb.Append(strArr[i]).Append(" ");
                            if (i + 1 < strArr.Length && sb.Length + strArr[i + 1].Length > 199)
                            {
                                sb.Append("\n");
                            }
                        }
                        else if (sb.Length + strArr[i].Length < 265)
                        {
                            sb.Append(strArr[i]).Append(" ");
                            if (i + 1 < strArr.Length && sb.Length + strArr[i + 1].Length > 265)
                            {
                                sb.Append("\n");
                            }
                        }
                        else if (sb.Length + strArr[i].Length < 320)
                        {
                            sb.Append(strArr[i]).Append(" ");
                            if (i + 1 < strArr.Length && sb.Length + strArr[i + 1].Length > 320)
                            {
                                sb.Append("...");
                                break;
                            }
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                Debug.Log(sb);
                text_text.text = sb.ToString();
                

            }
        }
        // Buttons with award type 0 are removed. Unity's overloaded == then reports their fields
        // as null, which the checks in Update and OnGUI rely on, and upDataLastSeconds skips them
        // by the same award-type test.
        if (news.newsUrlAwardType == 0)
                Destroy(f_forword_but);
        if (news.newsRdAwardType == 0)
            Destroy(f_read_but);
        if (news.newsFbAwardType == 0)
            Destroy(f_share_but);
    }

    // Update is called once per frame
    void Update()
    {
        // Press phase. A raycast from the world point under the mouse with zero direction returns
        // the collider at that point. A hit on one of the remaining buttons arms isTouch and plays
        // the yes sound. Nothing happens before canClick is set.
        if (Input.GetButtonDown("Fire1") && canClick)
        {
            Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero);
            if (f_read_but != null && hit.transform == f_read_but.transform)
            {
                isTouch = true;
                yesAudioSource.Play();
            }
            else
                if (f_forword_but != null && hit.transform == f_forword_but.transform)
                {
                    isTouch = true;
                yesAudioSource.Play();
                }
                else
                    if (f_share_but != null && hit.transform == f_share_but.transform)
                    {
                    isTouch = true;
                yesAudioSource.Play();
                }
        }
    }

    void OnGUI()
    {
        // Release phase. It runs on a MouseUp after an armed press and raycasts again, so the
        // action fires only if the release is over a button. That button may differ from the one
        // pressed.
        if (Event.current.type == EventType.MouseUp && isTouch)
        {
            isTouch = false;
            gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);
            Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero);
            if (f_read_but != null && hit.transform == f_read_but.transform)
            {
                Debug.Log("read");
                
                // The read award is guarded by treasure.isRead, not the news.newsRdFinish that
                // Start checks. Type 2 goes to setMoney, 1 to setT_Coin and 3 to setOnigiri; any
                // other type grants nothing but still marks the treasure read.
                if (!treasure.isRead)
                {
                    if (news.newsRdAwardType == 2)
                    {
                        B_Coin_Control.instance.setMoney(news.newsRdAwardValue);
                    }
                    else if (news.newsRdAwardType == 1)
                    {
                        B_Coin_Control.instance.setT_Coin(news.newsRdAwardValue);
                    }
                    else if (news.newsRdAwardType == 3)
                    {
                        B_Coin_Control.instance.setOnigiri(news.newsRdAwardValue);
                    }
                    treasure.isRead = true;
                    // Both the treasure state and the news state are recorded before SaveData
                    // writes them. The cover call comes after SetNewsReaded, since setRead_Cover
                    // decides from newsRdFinish.
                    GameLoader.instance.saveData.UpdateTreasureState(treasure);
                    GameLoader.instance.SetNewsReaded(news.newsId);

                    GameLoader.instance.SaveData();

                    F_Read_Cover.instance.setRead_Cover();
                }
                // This analytics event is logged on every read tap, rewarded or not.
                GoogleAnalyticsV3.instance.LogEvent(new EventHitBuilder().SetEventCategory("Treasue Event").SetEventAction("read_amount"));
            }
            else
                if (f_forword_but != null && hit.transform == f_forword_but.transform)
                {

                    // Forward pays out only while news.newsUrlFinish is unset, but the URL opens
                    // and the event is logged on every tap.
                    if (!news.newsUrlFinish)
                    {
                        if (news.newsUrlAwardType == 2)
                        {
                            B_Coin_Control.instance.setMoney(news.newsUrlAwardValue);
                        }
                        else if (news.newsUrlAwardType == 1)
                        {
                            B_Coin_Control.instance.setT_Coin(news.newsUrlAwardValue);
                        }
                        else if (news.newsUrlAwardType == 3)
                        {
                            B_Coin_Control.instance.setOnigiri(news.newsUrlAwardValue);
                        }
                        GameLoader.instance.SetNewsUrlOK(news.newsId);
                        GameLoader.instance.SaveData();

                        F_ForWord_Cover.instance.setForword_Cover();
                    }

                    
                    GoogleAnalyticsV3.instance.LogEvent(new EventHitBuilder().SetEventCategory("Treasue Event").SetEventAction("goto_amount"));
                    Application.OpenURL(news.newsUrl);
                }
                else
                    if (f_share_but != null && hit.transform == f_share_but.transform)
                    {
                        // Sharing needs fbForm.isFB; without it, a copy of message is spawned at
                        // (0, 0, 10) instead.
                        if (GameLoader.instance.fbForm.isFB)
                        {
                            if (!news.newsFbFinish)
                            {
                                if (news.newsFbAwardType == 2)
                                {
                                    B_Coin_Control.instance.setMoney(news.newsFbAwardValue);
                                }
                                else if (news.newsFbAwardType == 1)
                                {
                                    B_Coin_Control.instance.setT_Coin(news.newsFbAwardValue);
                                }
                                else if (news.newsFbAwardType == 3)
                                {
                                    B_Coin_Control.instance.setOnigiri(news.newsFbAwardValue);
                                }
                                GameLoader.instance.SetNewsPostFB(news.newsId);
                                GameLoader.instance.SaveData();

                                F_Share_Cover.instance.setShare_Cover();

                                // The count of rewarded shares is kept in PlayerPrefs under
                                // ShareCount as an encrypted string. A missing key yields the
                                // default given here, and any decrypt or parse failure counts as
                                // 0, so an unreadable value restarts the tally. For example, a
                                // stored 99 becomes 100 and requests goal09, and since the test is
                                // >= 100, every later rewarded share requests it again.
                                string shareCount = PlayerPrefs.GetString("ShareCount", null);
                                int scCount = 0;
                                if (shareCount != null)
                                {
                                    try
                                    {
                                        scCount = int.Parse(DecrypTime(shareCount));
                                    }
                                    catch (Exception)
                                    {
                                        scCount = 0;
                                    }
                                }
                                scCount = scCount + 1;
                                if (scCount >= 100)
                                {
                                    GameLoader.instance.GetGoalBonus("goal09",true);
                                }
                                PlayerPrefs.SetString("ShareCount", EncrypTime("" + scCount));
                            }
                            string newsUrl = news.newsUrl;
                            // The feed is posted on every tap while isFB is set, whether or not
                            // the award was paid; LogCallback only logs the response text.
                            FB.Feed(string.Empty, newsUrl, news.newsTitle, string.Empty, news.newsContent,
							string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,
							null, LogCallback);
                            GoogleAnalyticsV3.instance.LogEvent(new EventHitBuilder().SetEventCategory("Treasue Event").SetEventAction("fb_forward_amount"));
                        }
                        else
                        {
                            Instantiate(message, new Vector3(0f, 0f, 10f), Quaternion.identity);
                        }

                    }
        }
    }

    private void LogCallback(FBResult response)
    {
        Debug.Log(response.Text);
    }

    /// <summary>
    /// Sets the countdown to sec and schedules upDataLastSeconds every second, starting now.
    /// </summary>
    public void startCount(int sec)
    {
		lastSeconds = sec;
        InvokeRepeating("upDataLastSeconds", 0f, 1f);
    }

    /// <summary>
    /// Runs once a second. Values of 10 and above count down without a digit, and 0 to 9 draw their
    /// sprite. Once the value is below zero, each tick sets canClick and restores full colour on
    /// buttons whose award type is nonzero, which are the ones Start kept.
    /// </summary>
    void upDataLastSeconds()
    {
        if (lastSeconds >= 0)
        {
            Debug.Log(lastSeconds);
            if (lastSeconds <= 9)
            {
                Debug.Log(this.numTexture[lastSeconds].name);
                f_time_num.GetComponent<SpriteRenderer>().sprite = this.numTexture[lastSeconds];
                
            }
            lastSeconds--;
        }
        else
        {
            canClick = true;
            if (news.newsUrlAwardType != 0)
                    f_forword_but.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);
                if (news.newsRdAwardType != 0)
                    f_read_but.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);
                if (news.newsFbAwardType != 0)
                    f_share_but.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);
        }
    }

    /// <summary>
    /// Encryption and decryption use the same AES256Coder key, PlayerData.AESKey, so a stored share
    /// count can be read back.
    /// </summary>
    private string EncrypTime(string text)
    {
        return AES256Coder.AES256Encrypt(PlayerData.AESKey, text);
    }

    private string DecrypTime(string text)
    {
        return AES256Coder.AES256Decrypt(PlayerData.AESKey, text);
    }
}
