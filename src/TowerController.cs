/*
 * Player tower: Start loads hit points from saved data through maxHP, whose setter also fills HP
 * and the health bar. hurtFun subtracts damage, updates the bar, sets the isHigh_HP animator flag
 * by whether HP is at least a quarter of maxHP, and at zero or below calls gameOver and removes
 * the tower.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TowerController : MonoBehaviour
{
    public SpriteRenderer runeIcon;
    public Hp_twig hpTwig;
    BoxCollider2D towerColloder;
    Animator anim;
    [HideInInspector]
    public int HP;    //hp無論多少HP都可更新

    [HideInInspector]
    public int original_maxHP;  //用於存儲初始hp用於重新復原
    int _maxHp;
    public int maxHP  //hp的上限值，用這個用來設定hp條的顯示，可調試
    {
        get
        {
            return _maxHp;
        }

        // Setting the maximum also resets current HP to full.
        set
        {
            _maxHp = value;
            hpTwig.maxVale.value = _maxHp;
            hpTwig.value = _maxHp;
            HP = _maxHp;
        }
    }
    // Start is called before the first frame update
    private void Awake()
    {
    }
    void Start()
    {
        anim = GetComponent<Animator>();
        anim.SetBool("isHigh_HP", true);
        maxHP = GameLoader.instance.saveData.TowerHP;
        original_maxHP = maxHP;
        towerColloder = GetComponent<BoxCollider2D>();

    }

    public void hurtFun(int lessHP)
    { //傷害扣除
        try
        {
            HP -= lessHP;
            hpTwig.value = HP;

            if (HP <= 0)
            { //當hp<0 將自己消除掉
                Goal_A_Battlefield.instance.gameOver();
                StartCoroutine(robotDeat());
            }
            // A negative lessHP raises HP without playing the hit animation.
            if (lessHP > 0) {
                anim.SetTrigger("beingAtt");
            }
            // Integer division: with maxHP 100 the flag stays true down to HP 25 and turns false
            // at 24.
            if (HP >= maxHP/4)
            {
                anim.SetBool("isHigh_HP", true); //營火
            }
            else
            {
                anim.SetBool("isHigh_HP", false);
            }
        }
        catch (System.Exception e)
        {
            print("exception:" + e.StackTrace);
        }
    }

    private IEnumerator robotDeat()
    {
        // Zeroing the collider first stops bullets from hitting the tower during the frame before
        // it is destroyed.
        towerColloder.size = new Vector2(0f, 0f);
        yield return new WaitForEndOfFrame();
        Destroy(this.gameObject);
    }
}
