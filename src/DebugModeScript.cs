/*
 * Opens a hidden developer panel once touches reach all four screen corners, then lets the coin,
 * T-coin, Onigiri and stage progress values in GameLoader's save data be edited. Setup derives
 * every layout size from the screen width. Update latches one gate per corner and, when all four
 * are set, copies the save values into private fields, clears the gates and sets debugMode. OnGUI
 * then draws the panel while debugMode holds and writes any changed field back to saveData.
 * Setting reset makes the next Update rerun Setup.
 */
using UnityEngine;

public class DebugModeScript : MonoBehaviour {

    public bool debugMode;

    /// <summary>
    /// Each gate stays true once set and is cleared only when all four are set together, so the
    /// corner touches may arrive in different frames.
    /// </summary>
    public bool gate1;
    public bool gate2;
    public bool gate3;
    public bool gate4;

    // 重置設定
    public bool reset;

    // 按鈕觸發距離
    public float limiter;
    // 畫面尺寸定義
    public float width;
    /// <summary>
    /// Not the real screen height but width * 9 / 16, so a 1920-wide screen gives 1080 whatever
    /// Screen.height is; the top-corner tests and the panel area use this value.
    /// </summary>
    public float height;

    public float baseSize;

    /// <summary>
    /// Vertical offset that centres five rows of baseSize on the actual Screen.height.
    /// </summary>
    public float space;


    private int pageIndex;

    /// <summary>
    /// Working copies of the save values, loaded only when the panel opens; OnGUI edits these and
    /// pushes each difference into saveData.
    /// </summary>
    private int coin;
    private int t_coin;
    private int oni;
    private int progress;

	// Use this for initialization
	void Awake () {
    }

    /// <summary>
    /// Worked example for a 1600-wide screen: height 900, limiter 320, baseSize about 53.3, and
    /// space = (Screen.height - 266.7) / 2.
    /// </summary>
    void Setup() {
        // 假設黃金比例是 16:9
        width = Screen.width;
        height = width / 16f * 9f;

        // 觸發距離
        limiter = width / 5;

        // 基本字體大小
        baseSize = width / 30;

        space = (Screen.height - (baseSize * 5)) / 2;
    }
	
	// Use this for initialization
	void Start () {
        Setup();
    }
	
	// Update is called once per frame
	void Update () {
	    // Each corner is tied to a touch index: touch 0 top-left sets gate4, touch 1 top-right
	    // gate1, touch 2 bottom-right gate2, touch 3 bottom-left gate3; the touchCount checks keep
	    // each GetTouch index in range.
	    if(Input.touchCount > 0) {
            // 左上
            if(Input.GetTouch(0).position.x < limiter) {
                // Screen touch y grows upward from the bottom, so the top edge is y above height -
                // limiter.
                if(Input.GetTouch(0).position.y > height - limiter) {
                    gate4 = true;
                }
            }
            // 右下
            if(Input.touchCount > 2 && Input.GetTouch(2).position.x > width - limiter) {
                if(Input.GetTouch(2).position.y < limiter) {
                    gate2 = true;
                }
            }
            if(Input.touchCount > 1 && Input.GetTouch(1).position.x > width - limiter) {
                if(Input.GetTouch(1).position.y > height - limiter) {
                    gate1 = true;
                }
            }
            // 左下
            if(Input.touchCount > 3 && Input.GetTouch(3).position.x < limiter) {
                if(Input.GetTouch(3).position.y < limiter) {
                    gate3 = true;
                }
            }
        }

        // Cleared before calling Setup so a single request recomputes the layout only once.
        if(reset) {
            reset = false;
            Setup();
        }

        // The save values are read once here, at the moment the panel opens, not on every frame.
        if(gate1 && gate2 && gate3 && gate4) {
            coin = GameLoader.instance.saveData.Coin;
            t_coin = GameLoader.instance.saveData.TCoin;
            oni = GameLoader.instance.saveData.Onigiri;
            progress = GameLoader.instance.saveData.StageProgress;
            gate4 = gate3 = gate2 = gate1 = false;
	        // 啟動開關
            debugMode = true;
        }
	}

    void OnGUI() {
        if(debugMode) {
            // The close button sits at the right edge, one row above the panel area that starts at
            // y = space.
            if(GUI.Button((new Rect(width - baseSize, space - baseSize, baseSize, baseSize)), "X")) {
                debugMode = false;
            }
            GUILayout.BeginArea(new Rect(0f, space, width, height));
            GUILayout.Box("開發者隱藏模式", GUILayout.Width(width), GUILayout.Height(baseSize));
                GUILayout.BeginVertical();
                    // 調整銅幣
                    GUILayout.BeginHorizontal();
                        GUILayout.Box("銅幣", GUILayout.Width(baseSize * 5f), GUILayout.Height(baseSize));
                        GUILayout.Box(coin.ToString(), GUILayout.Width(baseSize * 3f), GUILayout.Height(baseSize));
                        if(GUILayout.Button("-", GUILayout.Width(baseSize), GUILayout.Height(baseSize))) {
                            coin -= 100;
                        }
                            // The slider returns a float that the cast truncates, and its range is
                            // 0 to 1,000,000; a "-" press earlier in the same pass is already in
                            // coin here, so it reaches saveData in this pass.
                            coin = (int) GUILayout.HorizontalSlider(coin, 0f, 1000000f, GUILayout.Width(baseSize * 19f), GUILayout.Height(baseSize));
                            // Written only when the value differs, so saveData is left alone while
                            // nothing changes.
                            if(coin != GameLoader.instance.saveData.Coin) {
                                GameLoader.instance.saveData.Coin = coin;
                            }
                        if(GUILayout.Button("+", GUILayout.Width(baseSize), GUILayout.Height(baseSize))) {
                            // This change comes after the write above, so it reaches saveData on a
                            // later OnGUI call.
                            coin += 100;
                        }
                    GUILayout.EndHorizontal();

                    // 調整T幣
                    GUILayout.BeginHorizontal();
                        GUILayout.Box("T幣", GUILayout.Width(baseSize * 5f), GUILayout.Height(baseSize));
                        GUILayout.Box(t_coin.ToString(), GUILayout.Width(baseSize * 3f), GUILayout.Height(baseSize));
                        if(GUILayout.Button("-", GUILayout.Width(baseSize), GUILayout.Height(baseSize))) {
                            t_coin -= 100;
                        }
                            t_coin = (int) GUILayout.HorizontalSlider(t_coin, 0f, 1000000f, GUILayout.Width(baseSize * 19f), GUILayout.Height(baseSize));
                            if(t_coin != GameLoader.instance.saveData.TCoin) {
                                GameLoader.instance.saveData.TCoin = t_coin;
                            }
                        if(GUILayout.Button("+", GUILayout.Width(baseSize), GUILayout.Height(baseSize))) {
                            t_coin += 100;
                        }
                    GUILayout.EndHorizontal();

                    // 調整飯團
                    GUILayout.BeginHorizontal();
                        GUILayout.Box("飯團", GUILayout.Width(baseSize * 5f), GUILayout.Height(baseSize));
                        GUILayout.Box(oni.ToString(), GUILayout.Width(baseSize * 3f), GUILayout.Height(baseSize));
                        if(GUILayout.Button("-", GUILayout.Width(baseSize), GUILayout.Height(baseSize))) {
                            oni --;
                        }
                            // Onigiri steps by one and its slider runs from 0 to 200.
                            oni = (int) GUILayout.HorizontalSlider(oni, 0f, 200f, GUILayout.Width(baseSize * 19f), GUILayout.Height(baseSize));
                            if(oni != GameLoader.instance.saveData.Onigiri) {
                                GameLoader.instance.saveData.Onigiri = oni;
                            }
                        if(GUILayout.Button("+", GUILayout.Width(baseSize), GUILayout.Height(baseSize))) {
                            oni ++;
                        }
                    GUILayout.EndHorizontal();

                    // 調整進度
                    GUILayout.BeginHorizontal();
                        GUILayout.Box("進度", GUILayout.Width(baseSize * 5f), GUILayout.Height(baseSize));
                        GUILayout.Box(progress.ToString(), GUILayout.Width(baseSize * 3f), GUILayout.Height(baseSize));
                        if(GUILayout.Button("-", GUILayout.Width(baseSize), GUILayout.Height(baseSize))) {
                            progress--;
                        }
                            // Progress is kept between 1 and StageScript.maxStage by the slider.
                            progress = (int) GUILayout.HorizontalSlider(progress, 1f, StageScript.maxStage, GUILayout.Width(baseSize * 19f), GUILayout.Height(baseSize));
                            if(progress != GameLoader.instance.saveData.StageProgress) {
                                GameLoader.instance.saveData.StageProgress = progress;
                            }
                        if(GUILayout.Button("+", GUILayout.Width(baseSize), GUILayout.Height(baseSize))) {
                            progress ++;
                        }
                    GUILayout.EndHorizontal();

                GUILayout.EndVertical();
            GUILayout.EndArea();
        }
    }
}
