/*
 * Keeps an onigiri count that refills by one every countTime seconds up to five, even while the
 * game is closed, and draws the icons and countdown digits for it. Start and OnApplicationPause
 * call CheckOnigiri, which reads the encrypted lastTime stamp and timeLeft value from PlayerPrefs,
 * credits the refill cycles earned in between and writes both back. Start then begins a one-second
 * repeating tick in upDataLastSeconds, which counts lastSeconds down and adds an onigiri at zero.
 * The onigiriValue setter lets other code change the count and re-stamps both saved values. The
 * count is persisted through GameLoader's save data, and lastSeconds is shared by all these paths.
 */
using System;
using UnityEngine;

public class B_Main_Time : MonoBehaviour {
    /// <summary>
    /// Seconds left until the next onigiri; the tick lowers it by one each second and resets it to
    /// countTime when a cycle ends or the count is full.
    /// </summary>
    private int lastSeconds;
    /// <summary>
    /// Length of one refill cycle in seconds, used as the restart value for lastSeconds and as the
    /// divisor when crediting time away.
    /// </summary>
    private int countTime
    {
        get
        {
            return 899;
        }
    }

    /// <summary>
    /// Setting the count re-stamps lastTime with the current moment and saves timeLeft; at five or
    /// more the timer is hidden and restarts from a full countTime. It neither clamps the count nor
    /// writes it to GameLoader, so callers such as Update save it themselves.
    /// </summary>
    public int onigiriValue
    {
        set
        {
            onigiriCount = value;
            if (onigiriCount >= 5) {
                IsShowTime(false);
                lastSeconds = countTime;
                PlayerPrefs.SetString("timeLeft", EncrypTime(countTime.ToString()));
            }else if (onigiriCount == 4) {
                // Refreshes the digits before the timer is shown, so they show lastSeconds at once
                // instead of after the next tick.
                setTextCountBackwards(lastSeconds);
                IsShowTime(true);
                PlayerPrefs.SetString("timeLeft", EncrypTime(lastSeconds.ToString()));
                // The stamp is built as yyyyMMddHHmmss from local time, the format CheckOnigiri
                // parses back with ParseExact.
                string Str_y = DateTime.Now.Year.ToString();
                string Str_m = DateTime.Now.Month.ToString("00");
                string Str_d = DateTime.Now.Day.ToString("00");
                string Str_h = DateTime.Now.Hour.ToString("00");
                string Str_minute = DateTime.Now.Minute.ToString("00");
                string Str_s = DateTime.Now.Second.ToString("00");
                string nowtime = Str_y + Str_m + Str_d + Str_h + Str_minute + Str_s;

                PlayerPrefs.SetString("lastTime", EncrypTime(nowtime.ToString()));
            }else {
                IsShowTime(true);
                PlayerPrefs.SetString("timeLeft", EncrypTime(lastSeconds.ToString()));
                string Str_y = DateTime.Now.Year.ToString();
                string Str_m = DateTime.Now.Month.ToString("00");
                string Str_d = DateTime.Now.Day.ToString("00");
                string Str_h = DateTime.Now.Hour.ToString("00");
                string Str_minute = DateTime.Now.Minute.ToString("00");
                string Str_s = DateTime.Now.Second.ToString("00");
                string nowtime = Str_y + Str_m + Str_d + Str_h + Str_minute + Str_s;
                PlayerPrefs.SetString("lastTime", EncrypTime(nowtime.ToString()));
            }
            OnigiriTimeControl(onigiriCount);
        }
        get { return onigiriCount; }
    }

    public GameObject b_onigiri_1;
    public GameObject b_onigiri_2;
    public GameObject b_onigiri_3;
    public GameObject b_onigiri_4;
    public GameObject b_onigiri_5;

    //  用來顯示倒數秒數的2個GameObject
    private GameObject Obj_min;
    private GameObject Obj_sec;

    private GameObject b_Colon;
    private GameObject onigiricount_obj;
    /// <summary>
    /// Start loads this from GameLoader's save data, and the tick reloads it from there each second
    /// while counting down.
    /// </summary>
    public int onigiriCount = 0;

    /// <summary>
    /// Inspector switches: isTest adds one onigiri and isTest2 removes one on the next frame,
    /// through the onigiriValue setter, and the count is then saved.
    /// </summary>
    public bool isTest = false;
    public bool isTest2 = false;

    public Sprite onigiri_image;

    private DateTime nowTime = new DateTime();
    private DateTime lastTime = new DateTime();
    private bool isCountTime = false;

    // Use this for initialization
    void Awake() {
        // Awake runs before Start, so these lookups are in place before CheckOnigiri first calls
        // IsShowTime; the scene must hold active objects named min, sec, b_Colon and onigiricount,
        // since GameObject.Find returns null otherwise.
        Debug.Log("B_Main_Time");
        //  取得Min跟Sec兩個物件
        Obj_min = GameObject.Find("min");
        Obj_sec = GameObject.Find("sec");
        b_Colon = GameObject.Find("b_Colon");

        onigiricount_obj = GameObject.Find("onigiricount");
    }


    /// <summary>
    /// Loads the saved count, credits any time elapsed while closed, then starts the one-second
    /// ticker in both branches. Then the main screen's arrival bonuses run, and the currency bar
    /// shows their pay.
    /// </summary>
    void Start()
    {
        // Start needs GameLoader.instance to have loaded saveData already.
        onigiriCount = GameLoader.instance.saveData.Onigiri;
        
        CheckOnigiri();

        // CheckOnigiri may have raised the count to five, so this test uses the credited value.
        if (onigiriCount < 5) {
            IsShowTime(true);
            OnigiriTimeControl(onigiriCount);
            TimeControl(lastSeconds);

        } else {
            isCountTime = false;
            IsShowTime(false);
            OnigiriTimeControl(5);
            TimeControl(lastSeconds);
            lastSeconds = countTime;
        }
        GameLoader.instance.checkLoginBonus();
        GameLoader.instance.checkRateBonus();
        GameLoader.instance.checkNewYearBonus();
        GameLoader.instance.CheckFBFansBonus();
        // The bar may have started first: it shows the counts after the bonuses.
        B_Coin_Control.instance.CheckCurrency();
    }


    void OnApplicationPause(bool pauseStatus)
    {
        // Called with false when the app resumes, so time spent paused is credited the same way as
        // time spent closed; the ticker is not restarted and carries on from the recalculated
        // lastSeconds.
        if (pauseStatus == false)
        {
            CheckOnigiri();
        }
        
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// Time is credited only below five; a full count just re-stamps lastTime and stores a full
    /// cycle, so time spent full earns nothing later.
    /// </summary>
    void CheckOnigiri()//檢查飯糰數與計時
    {
        if (onigiriCount < 5) {
            //是否開啟過遊戲，有無抓到lastTime
            if (PlayerPrefs.HasKey("lastTime")) {
                // The stamp is decrypted and parsed in the format it was written in; a string that
                // does not match makes ParseExact throw a FormatException.
                string _lastTime = DecrypTime(PlayerPrefs.GetString("lastTime"));
                Debug.Log("lastTime = " + _lastTime);
                lastTime = DateTime.ParseExact(_lastTime, "yyyyMMddHHmmss", null);


                string Str_y = DateTime.Now.Year.ToString();
                string Str_m = DateTime.Now.Month.ToString("00");
                string Str_d = DateTime.Now.Day.ToString("00");
                string Str_h = DateTime.Now.Hour.ToString("00");
                string Str_minute = DateTime.Now.Minute.ToString("00");
                string Str_s = DateTime.Now.Second.ToString("00");
                // Formatting and reparsing the current local time drops its sub-second part, so
                // the difference below is in whole seconds like the stored stamp.
                string nowtime = Str_y + Str_m + Str_d + Str_h + Str_minute + Str_s;
                Debug.Log(nowtime);
                nowTime = DateTime.ParseExact(nowtime, "yyyyMMddHHmmss", null);

                TimeSpan _timeSpan = nowTime - lastTime;//兩個時間差值
                Debug.Log("_timeSpan = " + _timeSpan);
                // lastTime moves to now straight away, so a later check credits only the time
                // after this one.
                PlayerPrefs.SetString("lastTime", EncrypTime(nowtime.ToString()));
                int _lastSeconds = (int)_timeSpan.TotalSeconds;

                //計算飯糰數
                if (PlayerPrefs.HasKey("timeLeft")){

                    string timecode_left1 = PlayerPrefs.GetString("timeLeft");
                    int _lastRemain = int.Parse(DecrypTime(timecode_left1));
                    // timeLeft holds seconds still to run, so countTime minus it is the seconds
                    // already spent in the interrupted cycle.
                    _lastRemain = countTime - _lastRemain;
                    int _nowRemain = _lastSeconds % countTime;
                    Debug.Log("nowRemain = " + _nowRemain + ",lastRemain = " + _lastRemain + ",onigiriCount = " + (_lastSeconds / countTime));
                    // Example with countTime 899: 2000 s away and timeLeft 300 give _lastRemain
                    // 599 and _nowRemain 2000 % 899 = 202; whole cycles 2000 / 899 = 2, plus (599
                    // + 202) / 899 = 0, so two onigiri are added, and the 801 seconds spent leave
                    // lastSeconds 899 - 801 = 98.
                    onigiriCount = onigiriCount + (_lastSeconds / countTime) + ((_lastRemain + _nowRemain) / countTime);
                    Debug.Log("int = " + (_lastRemain + _nowRemain) / countTime + ",onigiriCount = " + onigiriCount);
                    _nowRemain = (_lastRemain + _nowRemain) % countTime;
                    lastSeconds = countTime - _nowRemain;
                    string timecode = EncrypTime(lastSeconds.ToString());
                    Debug.Log(lastSeconds + " , " + _nowRemain);
                    PlayerPrefs.SetString("timeLeft", timecode);

                    // Reaching five caps the count and stores a full cycle as timeLeft, dropping
                    // the partial one.
                    if (onigiriCount >= 5){
                        onigiriCount = 5;
                        PlayerPrefs.SetString("timeLeft", EncrypTime(countTime.ToString()));
                    }
                }
                else
                {
                    // With a stamp but no timeLeft, a fresh full cycle starts and the elapsed time
                    // earns nothing.
                    PlayerPrefs.SetString("timeLeft", EncrypTime(countTime.ToString()));
                    lastSeconds = countTime;
                }
            }
            else
            {
                // With no saved stamp, now and a full cycle are recorded and the count stays as
                // loaded.
                string Str_y2 = DateTime.Now.Year.ToString();
                string Str_m2 = DateTime.Now.Month.ToString("00");
                string Str_d2 = DateTime.Now.Day.ToString("00");
                string Str_h2 = DateTime.Now.Hour.ToString("00");
                string Str_minute2 = DateTime.Now.Minute.ToString("00");
                string Str_s2 = DateTime.Now.Second.ToString("00");
                string nowtime = Str_y2 + Str_m2 + Str_d2 + Str_h2 + Str_minute2 + Str_s2;
                nowTime = DateTime.ParseExact(nowtime, "yyyyMMddHHmmss", null);

                PlayerPrefs.SetString("lastTime", EncrypTime(nowtime.ToString()));
                PlayerPrefs.SetString("timeLeft", EncrypTime(countTime.ToString()));

            }

            // Only this path writes the count back, since only crediting can change it.
            GameLoader.instance.saveData.Onigiri = onigiriCount;
            GameLoader.instance.SaveData();

        }
        else
        {
            lastSeconds = countTime;

            string Str_y = DateTime.Now.Year.ToString();
            string Str_m = DateTime.Now.Month.ToString("00");
            string Str_d = DateTime.Now.Day.ToString("00");
            string Str_h = DateTime.Now.Hour.ToString("00");
            string Str_minute = DateTime.Now.Minute.ToString("00");
            string Str_s = DateTime.Now.Second.ToString("00");
            string nowtime = Str_y + Str_m + Str_d + Str_h + Str_minute + Str_s;
            nowTime = DateTime.ParseExact(nowtime, "yyyyMMddHHmmss", null);

            PlayerPrefs.SetString("lastTime", EncrypTime(nowtime.ToString()));
            PlayerPrefs.SetString("timeLeft", EncrypTime(countTime.ToString()));
        }

        if (onigiriCount < 5) {
            IsShowTime(true);
        } else {
            IsShowTime(false);
        }

        OnigiriTimeControl(onigiriCount);
    }

    /// <summary>
    /// Fills icons from b_onigiri_5 backwards: a count of 3 shows icons 3, 4 and 5 and clears 1 and
    /// 2. Counts above five are drawn as five; negative counts match no case and leave the icons as
    /// they are.
    /// </summary>
    void OnigiriTimeControl(int onigiri)
    {
        if (onigiri > 5)
        {
            onigiri = 5;
        }
        switch (onigiri)
        {
            case 0:
                showOnigiri(false, false, false, false, false);
                break;
            case 1:
                showOnigiri(false, false, false, false, true);
                break;
            case 2:
                showOnigiri(false, false, false, true, true);
                break;
            case 3:
                showOnigiri(false, false, true, true, true);
                break;
            case 4:
                showOnigiri(false, true, true, true, true);
                break;
            case 5:
                showOnigiri(true, true, true, true, true);
                break;
        }
    }

    /// <summary>
    /// Each flag sets that slot's SpriteRenderer to onigiri_image or to null, so every b_onigiri
    /// object needs a SpriteRenderer.
    /// </summary>
    void showOnigiri(bool onigiri1,bool onigiri2,bool onigiri3,bool onigiri4, bool onigiri5)
    {
        if (onigiri1)
        {
            b_onigiri_1.GetComponent<SpriteRenderer>().sprite = onigiri_image;
        }
        else
        {
            b_onigiri_1.GetComponent<SpriteRenderer>().sprite = null;
        }

        if (onigiri2)
        {
            b_onigiri_2.GetComponent<SpriteRenderer>().sprite = onigiri_image;
        }
        else
        {
            b_onigiri_2.GetComponent<SpriteRenderer>().sprite = null;
        }

        if (onigiri3)
        {
            b_onigiri_3.GetComponent<SpriteRenderer>().sprite = onigiri_image;
        }
        else
        {
            b_onigiri_3.GetComponent<SpriteRenderer>().sprite = null;
        }

        if (onigiri4)
        {
            b_onigiri_4.GetComponent<SpriteRenderer>().sprite = onigiri_image;
        }
        else
        {
            b_onigiri_4.GetComponent<SpriteRenderer>().sprite = null;
        }

        if (onigiri5)
        {
            b_onigiri_5.GetComponent<SpriteRenderer>().sprite = onigiri_image;
        }
        else
        {
            b_onigiri_5.GetComponent<SpriteRenderer>().sprite = null;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isTest)
        {
            // The increment reads the getter and writes through the setter, so stamps, timer and
            // icons update as for any other change.
            onigiriValue++;
            isTest = false;

            GameLoader.instance.saveData.Onigiri = onigiriValue;
            GameLoader.instance.SaveData();
        }

        if (isTest2)
        {
            isTest2 = false;
            onigiriValue--;

            GameLoader.instance.saveData.Onigiri = onigiriValue;
            GameLoader.instance.SaveData();
        }
    }

    void TimeControl(int countTime)
    {
        // InvokeRepeating calls upDataLastSeconds by name every second with no initial delay; each
        // call to TimeControl adds another repeating invocation.
        InvokeRepeating("upDataLastSeconds", 0, 1);
    }

    void upDataLastSeconds()
    {
        if (lastSeconds > 0 && onigiriCount < 5){
            // Reloading each tick picks up a count saved elsewhere before the next check.
            onigiriCount = GameLoader.instance.saveData.Onigiri;
            setTextCountBackwards(lastSeconds);
            lastSeconds--;
        }
        else
        {
            // Reached when lastSeconds is 0 or the count is five or more; only below five is an
            // onigiri added, stamped and saved, and lastSeconds restarts from countTime either
            // way, so while full it stays at a full cycle.
            if (onigiriCount <= 5 && onigiriCount < 5)
            {
                onigiriCount++;

                string Str_y = DateTime.Now.Year.ToString();
                string Str_m = DateTime.Now.Month.ToString("00");
                string Str_d = DateTime.Now.Day.ToString("00");
                string Str_h = DateTime.Now.Hour.ToString("00");
                string Str_minute = DateTime.Now.Minute.ToString("00");
                string Str_s = DateTime.Now.Second.ToString("00");
                string nowtime = Str_y + Str_m + Str_d + Str_h + Str_minute + Str_s;

                PlayerPrefs.SetString("lastTime", EncrypTime(nowtime.ToString()));
                // Stamping now with a full timeLeft lets CheckOnigiri measure the new cycle from
                // this moment.
                PlayerPrefs.SetString("timeLeft", EncrypTime(countTime.ToString()));
                GameLoader.instance.saveData.Onigiri = onigiriCount;
                GameLoader.instance.SaveData();
                setTextCountBackwards(lastSeconds);
                Debug.Log("countTime = " + countTime + " , " + lastSeconds);

                OnigiriTimeControl(onigiriCount);

                if (onigiriCount < 5)
                {
                    IsShowTime(true);
                }
                else
                {
                    IsShowTime(false);
                }
            }
            lastSeconds = countTime;            
        }
    }

    //  設置物件的數值用
    //  上個函數呼叫時所傳入的sec
    void setTextCountBackwards(int sec)
    {
        //計算分鐘數 
        int min = sec / 60;
        //計算秒數
        int second = sec % 60;

        // Minutes and seconds are passed without zero padding: 65 seconds shows as 1 and 5.
        Obj_min.GetComponent<IntForImage_Time>().updataValueTexture(min.ToString());
        Obj_sec.GetComponent<IntForImage_Time>().updataValueTexture(second.ToString());
    }

    /// <summary>
    /// Swaps z between 25 and 32: showing the timer puts min, sec and the colon at 25 and the count
    /// display at 32; hiding does the reverse and redraws the count image from onigiriCount.
    /// </summary>
    void IsShowTime(bool isShow)
    {
        if (isShow)
        {
            Obj_min.transform.position = new Vector3(Obj_min.transform.position.x, Obj_min.transform.position.y, 25f);
            Obj_sec.transform.position = new Vector3(Obj_sec.transform.position.x, Obj_sec.transform.position.y, 25f);
            b_Colon.transform.position = new Vector3(b_Colon.transform.position.x, b_Colon.transform.position.y, 25f);

            onigiricount_obj.transform.position = new Vector3(onigiricount_obj.transform.position.x, onigiricount_obj.transform.position.y, 32f);
        }
        else
        {
            Obj_min.transform.position = new Vector3(Obj_min.transform.position.x, Obj_min.transform.position.y, 32f);
            Obj_sec.transform.position = new Vector3(Obj_sec.transform.position.x, Obj_sec.transform.position.y, 32f);
            b_Colon.transform.position = new Vector3(b_Colon.transform.position.x, b_Colon.transform.position.y, 32f);

            onigiricount_obj.transform.position = new Vector3(onigiricount_obj.transform.position.x, onigiricount_obj.transform.position.y, 25f);

            onigiricount_obj.GetComponent<IntForImage>().updataValueTexture(onigiriCount.ToString());
        }
    }

    string EncrypTime(string text)
    {
        // lastTime and timeLeft are both stored in PlayerPrefs as AES256Coder output under
        // PlayerData.AESKey, and DecrypTime reverses it before parsing.
        return AES256Coder.AES256Encrypt(PlayerData.AESKey, text);
    }

    string DecrypTime(string text)
    {
        return AES256Coder.AES256Decrypt(PlayerData.AESKey, text);
    }
}
