/*
 * Fills a reward popup's title and amount text, using Chinese wording when the device language
 * name starts with "Chinese" and English otherwise.
 */
using UnityEngine;

public class LoginBonusAlertScript : MonoBehaviour {

  public TextMesh title;
  public TextMesh text;
  // Use this for initialization
  void Start ()
  {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

  /// <summary>
  /// Days 1 to 6 show an amount of 1 and day 7 shows 3; any other value, such as 0 or 8, falls to
  /// the default case and leaves both texts unchanged.
  /// </summary>
  public void setBonus(int days)
  {
    string t_systemLanguage = Application.systemLanguage.ToString();
    switch (days)
    {
      case 1: case 2: case 3: case 4: case 5: case 6:
        if (t_systemLanguage.StartsWith("Chinese"))
        {
          title.text = "今日登入，獲得";
        }
        else
        {
          title.text = "Login Today，You Got";
        }

        text.text = "1";
        break;

      case 7: 
        if (t_systemLanguage.StartsWith("Chinese"))
        {
          title.text = "你已連續7日登入，獲得";
        }
        else
        {
          title.text = "Login continually 7 days，You Got";
        }
       
        text.text = "3";
        break;

      default:
        break;
    }


  }

  public void setFanPageBonus(int t_coin)
  {
    // Swaps the popup's own sprite for d_window_l before writing the coin amount, which prints the
    // same in both languages.
    gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("d_window_l");
    string t_systemLanguage = Application.systemLanguage.ToString();
    if (t_systemLanguage.StartsWith("Chinese"))
    {
      title.text = "你加入了指定粉絲團，獲得：";
      text.text = t_coin.ToString();
    }
    else
    {
      title.text = "You Join the Fans Pages, You got :";
      text.text = t_coin.ToString();
    }
  }

}
