/*
 * Drives one hero: it holds the hero's stats, fires bullets at the current target, regenerates HP
 * over time, takes damage with a red flash, switches to a defence pose at half HP, and dies.
 * setHeroData seeds both the original_* base values and the live values, and rune scripts later
 * adjust the live values relative to those bases. The speed and cdTime setters push their values
 * into HeroMove and HeroAtt so those components stay in step. Awake renames the object "Hero" so
 * other scripts can find it by that name.
 */
using UnityEngine;
using System.Collections;

public class HeroController : MonoBehaviour
{
    public HeroNum heroNum;
    public HeroAtt heroAtt;
    public GameObject bullet;
    public BoxCollider2D hearColloder;
    public SpriteRenderer image;
    public SpriteRenderer runeIcon;
    public RobotBlood blood;

    private Animator anim;
    /// <summary>
    /// Set the first time HP falls to half of original_maxHP, so the defence sound and trigger fire
    /// only once.
    /// </summary>
    private bool isDefAnim=false;
    private HeroMove hearMoveCon;
    private AudioSource attMus;
    private AudioSource defMus;
    private AudioSource deadMus;

    [HideInInspector]
    public int att;
    [HideInInspector]
    public int HP;
    [HideInInspector]
    public int recovery;
    private float _cdTime;
    private int _speed;

    /// <summary>
    /// Base values from setHeroData; regeneration caps at original_maxHP, the half-HP check uses
    /// it, and runes scale att from original_att.
    /// </summary>
    [HideInInspector]
    public int original_att;
    [HideInInspector]
    public int original_maxHP;
    [HideInInspector]
    public int original_speed;
    [HideInInspector]
    public int original_recovery;
    [HideInInspector]
    public float original_cdTime;

    /// <summary>
    /// True while no hit flash is running, so repeated hits do not start overlapping flash
    /// coroutines.
    /// </summary>
    private bool isCanbeingAttAnim = true;

    public enum HeroNum
    {
        hero01,hero02,hero03,
        hero04,hero05,heroEgg
    }

    public float cdTime
    {
        get
        {
            return this._cdTime;
        }
        set
        {
            this._cdTime = value;
            this.heroAtt.cdTime = _cdTime;
        }
    }

    /// <summary>
    /// The setter looks up HearMoveCon by name on every assignment, so that object must exist
    /// whenever speed is set, including from setHeroData.
    /// </summary>
    public int speed
    {
        get
        {
            return this._speed;
        }
        set
        {
            this._speed = value;
            GameObject.Find("HearMoveCon").GetComponent<HeroMove>().heroSpeed = _speed;
        }
    }

	void Awake () {
        // Rune_Braver finds the hero through this name.
        this.name = "Hero";
        this.anim = this.GetComponent<Animator>(); 
	}

    private void Start()
    {
        this.hearMoveCon = GameObject.Find("HearMoveCon").GetComponent<HeroMove>();

        this.attMus = setSound("sound_att_near_1");
        this.defMus = setSound("sound_bounce");
        this.deadMus = setSound("sound_dead");
    }

    /// <summary>
    /// Stores the base stats and, for every hero except hero03, also fills the live stats, the
    /// blood bar, regeneration and cooldown.
    /// </summary>
    public void setHeroData(int hero_att,int hero_maxHP,int hero_speed,int hero_recovery,float hero_cdTime)
    {
        this.original_att = hero_att;
        this.original_maxHP = hero_maxHP;
        this.original_speed = hero_speed;
        this.original_recovery = hero_recovery;
        this.original_cdTime = hero_cdTime;

        // hero03 only gets its speed here; its att, HP, blood bar, regeneration and cdTime are not
        // set in this method.
        if (this.heroNum!=HeroNum.hero03)
        {

            this.blood.maxHP = hero_maxHP;
            this.blood.HP = hero_maxHP;

            this.att = hero_att;
            this.HP = hero_maxHP;
            this.speed = hero_speed;
            this.recovery = hero_recovery;
            // Each call adds 1 HP, so recovery is HP per second: recovery 4 gives a call every
            // 0.25 s, with the first call at time 0.
            this.InvokeRepeating("heroAddHp_s", 0, 1.0f/recovery);

            this.cdTime = hero_cdTime;
        }
        else
        {
            this.speed = hero_speed;
        }
 
    }

    /// <summary>
    /// Fires one bullet at heroAtt's current target, if there is one, using the hero's current att
    /// and heroAtt's attack distance.
    /// </summary>
    public void attEven()
    {
        if(this.heroAtt.attObject!=null)
        {
           this.attMus.Play();
           
           // The bullet spawns 0.3 units above the hero's position.
           Vector3 position = new Vector3(this.transform.position.x,this.transform.position.y+0.3f,this.transform.position.z);

            GameObject curBullet = Instantiate(this.bullet, position, Quaternion.identity) as GameObject;

           // The target's tag picks setBullet's flag: ground army targets pass true, air targets
           // pass false.
           if (this.heroAtt.attObject.tag == "en_collider_army")
           {
               curBullet.GetComponent<Bullet_we>().setBullet(this.att, true, this.heroAtt.attDis);
           }else if (this.heroAtt.attObject.tag == "en_collider_air")
           {
               curBullet.GetComponent<Bullet_we>().setBullet(this.att, false, this.heroAtt.attDis);
           }
        }
    }

    private void heroAddHp_s()
    {
        // Regeneration stops at the base max HP, one point per call.
        if(this.HP<this.original_maxHP)
        {
            this.HP++;
            this.blood.HP = HP;
        }
    }

    public void hurtFun(int lessHP)
    {
        try
        {
            // HP may drop below zero; the blood bar mirrors whatever value results.
            this.HP -= lessHP;
            this.blood.HP = HP;

            if (this.isCanbeingAttAnim)
            {
                this.isCanbeingAttAnim = false;
                this.StartCoroutine(beingAttAnim());
            }
        
            if (this.HP <= 0)
            {
                this.deadMus.Play();
                this.StartCoroutine(robotDeat());
                
                this.anim.SetTrigger("dead");
            }
        
            // Integer division sets the threshold, so an original_maxHP of 101 triggers at 50 HP
            // or less.
            if (!this.isDefAnim&&this.HP <= this.original_maxHP / 2)
            {
                this.defMus.Play();

                this.isDefAnim = true;
                this.anim.SetTrigger("def");
                this.hearMoveCon.isDef = true;
            }
        }
        catch (System.Exception e)
        {
            print("exception:"+e.StackTrace);
        }
    }

    /// <summary>
    /// Shrinks the hit collider to zero so no further hits register, then waits until the end of
    /// the frame before setting HeroMove's isDef flag.
    /// </summary>
    private IEnumerator robotDeat()
    {
        this.hearColloder.size = new Vector2(0, 0);

        yield return new WaitForEndOfFrame();
        this.hearMoveCon.isDef = true;
    }

    /// <summary>
    /// Flashes red, white, red at 0.1 s steps, then restores white and allows the next flash.
    /// </summary>
    private IEnumerator beingAttAnim()
    {
        this.image.color = new Color(1,0,0);
        yield return new WaitForSeconds(0.1f);
        this.image.color = new Color(1, 1, 1);
        yield return new WaitForSeconds(0.1f);
        this.image.color = new Color(1, 0, 0);
        yield return new WaitForSeconds(0.1f);
        this.isCanbeingAttAnim = true;
        this.image.color = new Color(1, 1, 1);
    }

    /// <summary>
    /// Tells the battlefield the game is over before removing the hero object.
    /// </summary>
    public void destorySelf()
    {
        Goal_A_Battlefield.instance.gameOver();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Plays hide_sta only when the animator's isSta bool and HeroMove's isHear03Hide flag are both
    /// true.
    /// </summary>
    public void chickHero03Anim()
    {
        if(this.anim.GetBool("isSta")&&this.hearMoveCon.isHear03Hide)
        {
            this.anim.SetTrigger("hide_sta");
        }
    }

    /// <summary>
    /// Loads the clip from Resources and gives it its own non-looping child AudioSource at the
    /// hero's position, so each sound can play independently.
    /// </summary>
    private AudioSource setSound(string soundName)
    {
        AudioClip audioClip = Resources.Load(soundName) as AudioClip;
        GameObject gameObject = new GameObject();
        gameObject.transform.position = this.gameObject.transform.position;
        gameObject.transform.parent = this.gameObject.transform;

        AudioSource audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = audioClip;
        audioSource.loop = false;
        audioSource.playOnAwake = false;

        return audioSource;
    }
}
