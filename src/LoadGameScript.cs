/*
 * Handles the load-game button: on release it marks the start as a load and, based on the saved
 * login type, signs the player in through the Facebook SDK or with a quick-play id, then fills
 * GameLoader's form and calls StartWELROTOR01. The Facebook path runs facebookLogin, then the init
 * or login callback, then FinishedLogin, which requests the profile and hands it to
 * AboutMeCallback. The quick-play path reuses an id kept encrypted in PlayerPrefs, or fetches one
 * from the server in a coroutine and stores it. The canStart flag allows one profile request per
 * attempt.
 */
using UnityEngine;
using System.Collections;

public class LoadGameScript : RSButton2D
{
    /// <summary>
    /// Built when the component is created; because it is a public field, a value set on the
    /// component in the inspector replaces it.
    /// </summary>
    public string qpUrl = new InterfacingParameter().dns + "welrotor4/got_quickplay_account.do?method=doInsertMobile";
    static Facebook.FacebookDelegate cachedDelegate;
    /// <summary>
    /// Cleared when the profile request is sent and set again only if that request fails, so
    /// repeated calls to FinishedLogin from the init and login callbacks send one request.
    /// </summary>
    bool canStart = true;

    public override void touchUpButton()
    {
        base.touchUpButton();

        GameLoader.instance.startState = "load";

        // With "fb" the tap proceeds only when the SDK is already initialized, and otherwise
        // nothing happens here; any login type other than "fb" or "qp", including empty, also does
        // nothing.
        if(MenuHandler.instance.loginType == "fb")
        {
            if(FB.IsInitialized)
                facebookLogin();
        }
        else if(MenuHandler.instance.loginType == "qp")
        {
            // When no id is stored, the default is the encrypted empty string, which goes through
            // the same decryption as a stored id.
            string qpId = PlayerPrefs.GetString("quickPlayId", AES256Coder.AES256Encrypt("AES_KEY_PLACEHOLDER", string.Empty));
            qpId = AES256Coder.AES256Decrypt("AES_KEY_PLACEHOLDER", qpId);
            print("QPID : " + qpId);

            if(string.IsNullOrEmpty(qpId))
            {
                doQuickPlay();
            }
            else
            {
                // A stored id skips the network: a non-Facebook form carrying the id is handed to
                // GameLoader and the game starts at once.
                GameLoader.instance.fbForm = new FacebookForm();
                GameLoader.instance.fbForm.isFB = false;
                GameLoader.instance.fbForm.id = qpId;
                GameLoader.instance.StartWELROTOR01();
            }
        }


    }

    /// <summary>
    /// Facebook Login
    /// </summary>
    public void facebookLogin ()
    {
        if( GameLoader.haveInternet() )
        {
            if (!FB.IsInitialized)
            {
                FB.Init(OnInitComplete, null);
            }
            else
            {
                facebookDoLogin();
            }
        }
        else
        {
            // Passes itself as the retry action, so the alert can rerun the whole login check.
            GameLoader.instance.NoConnectionAlert(facebookLogin);
        }
    }

    public void facebookDoLogin()
    {
        if (!FB.IsLoggedIn)
        {
            FB.Login("email, user_friends, user_likes", LoginCallback);
        }
        else
        {
            FinishedLogin();
        }
    }

    void SetInit()
    {
        enabled = true; // "enabled" is a property inherited from MonoBehaviour

        print("Facebook is Initialized");

        if (FB.IsLoggedIn)
        {
            FinishedLogin();
        }
    }
    /// <summary>
    /// Given as the init callback in facebookLogin; a player not yet logged in is sent to the login
    /// dialog, while one already logged in goes no further from here.
    /// </summary>
    void OnInitComplete()
    {
        enabled = true; // "enabled" is a property inherited from MonoBehaviour

        print("Facebook is Initialized");

        if(!FB.IsLoggedIn)
        {
            facebookDoLogin();
        }

    }

    /// <summary>
    /// Runs whether the login succeeded or was cancelled; FinishedLogin checks FB.IsLoggedIn, so a
    /// failed login stops there with no request.
    /// </summary>
    void LoginCallback(FBResult result)
    {
        print(result.Text);
        FinishedLogin();
    }

    void FinishedLogin()
    {
        if (FB.IsLoggedIn && canStart)
        {
            canStart = false;

            // Log permissions 
            FB.API("/me/permissions", Facebook.HttpMethod.GET, result => {             
                print("Permissions: " + result.Text); 
            });


            // The fields requested here are parsed into a FacebookForm by AboutMeCallback; the
            // permissions request above only logs its result.
            FB.API("me?fields=id,name,email,friends.fields(id,name),picture", Facebook.HttpMethod.GET,
                   AboutMeCallback);
        }
    }

    void AboutMeCallback(FBResult result)
    {
        print("FBResult : " + result.Text);
        if (result.Error != null)
        {
            // Restoring canStart lets the retry offered by the alert send the profile request
            // again.
            canStart = true;
            GameLoader.instance.TimeoutAlert(facebookLogin);
            return;
        }

        // LitJson maps the response onto FacebookForm, so JSON keys such as id must match its
        // member names.
        FacebookForm fbForm = LitJson.JsonMapper.ToObject<FacebookForm>(result.Text);
        GameLoader.instance.fbForm = fbForm;
        GameLoader.instance.fbForm.isFB = true;

        print("FB ID:" + fbForm.id);

        GameLoader.instance.StartWELROTOR01();
    }

    /// <summary>
    /// QuickPlay 
    /// </summary>
    public void doQuickPlay()
    {
                
        if (GameLoader.haveInternet())
        {
            GameLoader.instance.ShowLoading();
            StartCoroutine(QuickPlay());
        }
        else
        {
            GameLoader.instance.NoConnectionAlert(doQuickPlay);
        }
    }

    /// <summary>
    /// Polls the request once per frame, adding each frame's Time.deltaTime; at 60 frames per
    /// second the 10-second limit is about 600 frames. The loop stops when the download finishes,
    /// reports an error, or time runs out.
    /// </summary>
    IEnumerator QuickPlay()
    {
        // get qpid 

        WWW www = new WWW (qpUrl);

        float duration = 0;
        float timeout = 10.0f;

        while (!www.isDone && www.error == null && duration < timeout) {
            duration += Time.deltaTime;
            yield return 0;
        }

        if (www.error != null || duration >= timeout) {
            // A timeout is reported like a network error, with doQuickPlay as the retry, which
            // starts a new request.
            GameLoader.instance.TimeoutAlert (doQuickPlay);
        } else {
            string qpId = AES256Coder.AES256Decrypt ("AES_KEY_PLACEHOLDER", www.text);

            print (qpId);

            // The id is re-encrypted before saving, matching the decryption done in touchUpButton
            // on later taps.
            PlayerPrefs.SetString("quickPlayId", AES256Coder.AES256Encrypt("AES_KEY_PLACEHOLDER",qpId));
            GameLoader.instance.fbForm = new FacebookForm();
            GameLoader.instance.fbForm.isFB = false;
            GameLoader.instance.fbForm.id = qpId;
            GameLoader.instance.StartWELROTOR01();
        }

    }

    public void StopAnimation()
    {
        GetComponent<Animator>().enabled = false;
    }
}
