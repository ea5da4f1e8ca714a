/*
 * Renders one node on the stage-select map and turns a tap on it into a battle launch. Awake
 * compares the node's stageIndex with the saved StageProgress to pick the locked, cleared or
 * current sprite and to decide whether the node can be opened. It then filters the shared friends
 * list to show at most one friend photo and the player's own marker. The mouse handlers work as a
 * pair: press records the pointer, a sideways drag cancels the tap, and release either opens the
 * stage or plays the refusal sound.
 */
using System;
using UnityEngine;

public class StageScript : MonoBehaviour
{
  public int stageIndex;
  public Sprite noPass;
  public Sprite passed;
  public Sprite current;

  //sprite render
  private SpriteRenderer sRenderer;

  /// <summary>
  /// True for the current stage and every cleared stage; only then does a release open the stage.
  /// </summary>
  private bool checkable;

  //for sound
  private AudioClip sound_yes;
  private AudioClip sound_no;

  /// <summary>
  /// Indices below this show friends whose best level equals the index; the node at this index
  /// shows every friend at or past it.
  /// </summary>
  public static readonly int maxStage = 60;

  private MyProgressScript myIcon;
  private OneFriendsProgressScript oneFriend;
  private MultiFriendsProgressScript multiFriends;
  public GameObject stageParticle;
  /// <summary>
  /// Runs once per node: it names the object with a three-digit index (7 gives "stage007") and sets
  /// the sprite, tappability and visible progress icons.
  /// </summary>
  void Awake()
  {
    //spriteRender
    gameObject.name = "stage" + stageIndex.ToString("000");
    sRenderer = GetComponent<SpriteRenderer>();

    sound_yes = Resources.Load<AudioClip>("sound_but_yes");
    sound_no = Resources.Load<AudioClip>("sound_but_no");

    myIcon = GetComponentInChildren<MyProgressScript>();
    oneFriend = GetComponentInChildren<OneFriendsProgressScript>();
    multiFriends = GetComponentInChildren<MultiFriendsProgressScript>();

    if (stageIndex == GameLoader.instance.saveData.StageProgress)
    {//-----------current prograss----------
      sRenderer.sprite = current;

      checkable = true;
    }
    else if (stageIndex < GameLoader.instance.saveData.StageProgress)
    {//-----------passed----------
      sRenderer.sprite = passed;

      checkable = true;
    }
    else
    {//-----------can't pass-----  
      sRenderer.sprite = noPass;
      if (stageParticle != null)
      {
        stageParticle.SetActive(false);
      }

      checkable = false;
    }

    //一般關卡
    if (stageIndex < maxStage)
    {
      var sameStageFriends = GameLoader.instance.friendsList.FindAll(FindFriends(stageIndex));

      if (sameStageFriends.Count == 0)
      {//---no friends
        oneFriend.gameObject.SetActive(false);
        multiFriends.gameObject.SetActive(false);
      }
      else if (sameStageFriends.Count == 1)
      {//---one friends
        multiFriends.gameObject.SetActive(false);
        oneFriend.SetImageUrl(sameStageFriends[0].fri_photo_url);
        oneFriend.formData = sameStageFriends[0];
      }
      else
      {//---multi friends
        oneFriend.gameObject.SetActive(false);
        // Integer Random.Range excludes the upper bound, so three matching friends give index 0, 1
        // or 2, and one of them is shown.
        int t_rnd = UnityEngine.Random.Range(0, sameStageFriends.Count);
        multiFriends.SetImageUrl(sameStageFriends[t_rnd].fri_photo_url);
        multiFriends.formData = sameStageFriends[t_rnd];
      }

      ///////////////////////////////////////////////////////hack.other person get progress <= myprogress
      if (GameLoader.instance.saveData.StageProgress == stageIndex && GameLoader.instance.fbForm.isFB)
      {

      }
      else
      {
        this.myIcon.gameObject.SetActive(false);
      }
    }
    //最後1關
    else
    {
      var sameStageFriends = GameLoader.instance.friendsList.FindAll(FindMaxLV(stageIndex));

      if (sameStageFriends.Count == 0)
      {//---no friends
        oneFriend.gameObject.SetActive(false);
        multiFriends.gameObject.SetActive(false);
      }
      else if (sameStageFriends.Count == 1)
      {//---one friends
        multiFriends.gameObject.SetActive(false);
        oneFriend.SetImageUrl(sameStageFriends[0].fri_photo_url);
        oneFriend.formData = sameStageFriends[0];
      }
      else
      {//---multi friends
        oneFriend.gameObject.SetActive(false);

        int t_rnd = UnityEngine.Random.Range(0, sameStageFriends.Count);
        multiFriends.SetImageUrl(sameStageFriends[t_rnd].fri_photo_url);
        multiFriends.formData = sameStageFriends[t_rnd];
      }

      // On the final node the own marker stays when progress has reached it, the index equals
      // maxStage and Facebook is in use.
      if ((GameLoader.instance.saveData.StageProgress >= stageIndex && stageIndex == maxStage && GameLoader.instance.fbForm.isFB))
      {

      }
      else
      {
        myIcon.gameObject.SetActive(false);
      }

    }
  }

  private Predicate<FriendsListForm> FindFriends(int stage)
  {
    return delegate (FriendsListForm obj) { return obj.fri_maxLv == stage; };
  }
  private Predicate<FriendsListForm> FindMaxLV(int stage)
  {
    return delegate (FriendsListForm obj) { return obj.fri_maxLv >= stage; };
  }

  // Use this for initialization
  void Start() { }

  // Update is called once per frame
  void Update() { }

  private Vector3 mousePosition;
  private bool clicked;
  //按鍵按下時
  private void OnMouseDown()
  {
    mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    clicked = true;

  }


  //按鍵放開偵測
  private void OnMouseUp()
  {
    //redirect to level.
    if (clicked && checkable)
    {
      // Records the chosen stage on GameLoader and then loads PrepareBattle; locked nodes and
      // cancelled taps get the no sound instead.
      GameLoader.instance.currentStage = new CurrentStageData(stageIndex);
      Application.LoadLevel("PrepareBattle");

      Background_Sound_Control.instance.PlaySound(sound_yes);
    }
    else
    {
      Background_Sound_Control.instance.PlaySound(sound_no);
    }
  }

  //滑動莫位
  private void OnMouseDrag()
  {
    var abs = Mathf.Abs((mousePosition - Camera.main.ScreenToWorldPoint(Input.mousePosition)).x);
    // Only movement along x counts: moving from 1.0 to 1.3 exceeds 0.2 and clears clicked.
    if (abs > 0.2f)
    {//if drag = not to click.
      clicked = false;
    }
  }


}
