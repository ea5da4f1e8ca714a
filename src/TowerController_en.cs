/*
 * Enemy tower: hit points come from the current stage data and the sprite from the stage number.
 * hurtFun reduces HP and updates the bar; at zero or below it deals 999999 damage to every
 * En_RobotController, reports victory and removes itself. It also calls enMake.emergencyCall on
 * its first hurtFun call and once more the first time HP falls to half of original_maxHP.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TowerController_en : MonoBehaviour
{
    public Hp_twig hpTwig;
    public EnRobotMake enMake;
    BoxCollider2D towerColloder;
    Animator anim;
    public SpriteRenderer image;
    [HideInInspector]
    public int HP;    //hp無論多少HP都可更新

    [HideInInspector]
    public int original_maxHP;  //用於存儲初始hp用於重新復原
    int _maxHp;
    public Sprite[] towerImages = new Sprite[3];
    public int maxHP  //hp的上限值，用這個用來設定hp條的顯示，可調試
    {
        get
        {
            return _maxHp;
        }

        set
        {
            _maxHp = value;
            hpTwig.maxVale.value = _maxHp;
            hpTwig.value = _maxHp;
            HP = _maxHp;
        }
    }

    /// <summary>
    /// Each flag lets its emergencyCall fire only once.
    /// </summary>
    bool isHPLoss100Call = true;
    bool isHPLoss50Call = true;
    // Start is called before the first frame update
    private void Awake()
    {
    }

    void Start()
    {
        anim = GetComponent<Animator>();
        anim.SetBool("isHigh_HP",true);
        maxHP = GameLoader.instance.currentStage.stageData.towerHP;

        original_maxHP = maxHP;
        towerColloder = GetComponent<BoxCollider2D>();

        int lv = GameLoader.instance.currentStage.currentStage;
        // One image per band of 20 stages: stages 1 to 20 use index 0, 21 to 40 index 1, and with
        // three images stage 41 and above stay on index 2.
        int index = ((lv - 1) / 20);

        if (index>= towerImages.Length) {
            index = towerImages.Length - 1;
        }
        image.sprite = towerImages[index];

    }

    public void hurtFun(int lessHP)
    { //傷害扣除
        try
        {
            HP -= lessHP;
            hpTwig.value = HP;

            if (HP <= 0)
            { //當hp<0 將自己消除掉
                En_RobotController[] allRobot = FindObjectsOfType<En_RobotController>();

                foreach (var item in allRobot)
                {
                    item.hurtFun(999999);
                }
                Goal_A_Battlefield.instance.gameVictory();
                StartCoroutine(robotDeat());
            }
            if (lessHP > 0)
            {
                anim.SetTrigger("beingAtt");
            }
            // This threshold uses original_maxHP; for 100 the flag stays true at HP 25 or more.
            if (HP >= original_maxHP / 4)
            {
                anim.SetBool("isHigh_HP",true); //營火
            }
            else
            {
                anim.SetBool("isHigh_HP", false);
            }

            if (HP <= original_maxHP / 2 &&isHPLoss50Call)
            {
                isHPLoss50Call = false;
                enMake.emergencyCall();
            }
            // This fires on the first call whatever the damage, so a first hit that also reaches
            // half HP produces two emergency calls.
            if (isHPLoss100Call) {
                isHPLoss100Call = false;
                enMake.emergencyCall();
            }
        }
        catch (System.Exception e)
        {
            print("exception:" + e.StackTrace);
        }
    }

    private IEnumerator robotDeat()
    {
        towerColloder.size = new Vector2(0f, 0f);
        yield return new WaitForEndOfFrame();
        Destroy(this.gameObject);
    }
}
