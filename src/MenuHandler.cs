/*
 * Keeps the login type chosen by the player and decides which of two menu views to show at
 * startup. Awake reads the saved type and publishes this object as the static instance, Start
 * waits one second before choosing the login view or the start view, and Update writes the current
 * type back to PlayerPrefs. It also carries its own Facebook login flow, which ends by putting the
 * profile into GameLoader's form and calling StartWELROTOR01.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class MenuHandler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the button scripts read instance.loginType on each tap, so this object must
    /// have woken by then.
    /// </summary>
    public static MenuHandler instance{ get; private set; }

    public GameObject loginView;
    public GameObject startView;

    /// <summary>
    /// Empty means no login has been chosen yet; the button scripts compare it to "fb" and "qp".
    /// </summary>
    public string loginType;

    void Awake()
    {
        print("MenuHandler Awake");

        loginType = PlayerPrefs.GetString("loginType", string.Empty);

        print("SavedLoginType : " + loginType);

        instance = this;
    }

    void Start()
    {
        print("MenuHandler Start");

        Invoke("checkStateAndShowMenu", 1.0f);
    }

    void Update()
    {
        // Writes every frame while a type is set, so a value assigned from elsewhere is persisted
        // without an explicit save; an empty value is never written, so clearing it leaves the
        // stored one in place.
        if(loginType.Length != 0)
        {
            PlayerPrefs.SetString("loginType", loginType);
        }
    }


    public void showStartMenu()
    {
        loginView.SetActive(false);
        startView.SetActive(true);
    }

    public void checkStateAndShowMenu()
    {
        StartCoroutine(checkState());
    }

    IEnumerator checkState()
    {
           
        // Yielding a value that is not a Unity yield instruction makes the coroutine resume on the
        // next frame.
        yield return FB.IsInitialized;

        string qpId = PlayerPrefs.GetString("quickPlayId", AES256Coder.AES256Encrypt("AES_KEY_PLACEHOLDER", string.Empty));
        qpId = AES256Coder.AES256Decrypt("AES_KEY_PLACEHOLDER", qpId);

        print("Show Menu");
        print("Login Type :" + loginType);

        // Any saved login type lets the player skip the login view and go straight to the start
        // view.
        if (!string.IsNullOrEmpty(loginType))
        {
            loginView.SetActive(false);
            startView.SetActive(true);
        }
        else
        {
            loginView.SetActive(true);
            startView.SetActive(false);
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
    void OnInitComplete()
    {
        enabled = true; // "enabled" is a property inherited from MonoBehaviour

        print("Facebook is Initialized");

        if(!FB.IsLoggedIn)
        {
            facebookDoLogin();
        }

    }

    void LoginCallback(FBResult result)
    {
        print(result.Text);
        FinishedLogin();
    }

    void AboutMeCallback(FBResult result)
    {
        print("FBResult : " + result.Text);

        FacebookForm fbForm = JsonMapper.ToObject<FacebookForm>(result.Text);
        GameLoader.instance.fbForm = fbForm;
        GameLoader.instance.fbForm.isFB = true;
        print("FB ID:" + fbForm.id);

        GameLoader.instance.StartWELROTOR01();
    }

    /// <summary>
    /// Unlike the button scripts, no canStart flag is checked here, so each call while logged in
    /// sends a profile request.
    /// </summary>
    void FinishedLogin()
    {
        if (FB.IsLoggedIn)
        {
            FB.API("me?fields=id,name,email,friends.fields(id,name),picture", Facebook.HttpMethod.GET,
                   AboutMeCallback);
        }
    }


    /// <summary>
    /// Facebook Login
    /// </summary>
    public void facebookLogin ()
    {
        // Shows loading before checking the connection, so every path below begins with the
        // indicator visible.
        GameLoader.instance.ShowLoading();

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
}
