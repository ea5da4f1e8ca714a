using UnityEngine;
using System.Collections;

/// <summary>
/// A unit on the battlefield. It walks toward the other side at speed until a foe is in its range,
/// then shoots the nearest one every cdTime; at zero HP it dies and is removed a second later.
/// En_RobotController and We_RobotController give the side: the way it walks, whom it shoots,
/// with which bullet, and what its death counts.
/// </summary>
public class RobotController : MonoBehaviour
{
    public SpriteRenderer image;
    public SpriteRenderer runeIcon;
    public RobotBlood blood;
    public GameObject bullet;

    [HideInInspector]
    public int att;
    [HideInInspector]
    public int HP;
    [HideInInspector]
    public int speed;
    [HideInInspector]
    public float cdTime;

    [HideInInspector]
    public int original_att;
    [HideInInspector]
    public int original_maxHP;
    [HideInInspector]
    public int original_speed;
    [HideInInspector]
    public float original_cdTime;
    /// <summary>
    /// Set while a storm slows it, so that its tint goes back to the storm's blue after a hit.
    /// </summary>
    [HideInInspector]
    public bool isFreeze;

    /// <summary>
    /// The start of the tags of the colliders it attacks, and its walking direction on x.
    /// </summary>
    protected string foeTag = "en_collider";
    protected int forward = 1;

    private Animator anim;
    private GameObject attObject;
    private float waitTime;
    private bool isDead;

    protected virtual void Awake()
    {
        this.anim = this.GetComponent<Animator>();
    }

    /// <summary>
    /// The stats it is called with; its range box reaches attRange to either side.
    /// </summary>
    protected void setData(int maxHP, int _att, int _speed, float _cdTime, int attRange)
    {
        this.original_maxHP = this.HP = maxHP;
        this.original_att = this.att = _att;
        this.original_speed = this.speed = _speed;
        this.original_cdTime = this.cdTime = _cdTime;
        this.blood.maxHP = maxHP;
        this.blood.HP = maxHP;
        BoxCollider2D range = this.GetComponent<BoxCollider2D>();
        range.size = new Vector2(attRange * 2, range.size.y);
    }

    void Update()
    {
        if (this.isDead || Goal_A_Battlefield.instance.isGameStop) return;
        this.waitTime -= Time.deltaTime;
        if (this.attObject == null)
        {
            this.transform.Translate(this.forward * this.speed * Time.deltaTime, 0, 0);
        }
        else if (this.waitTime <= 0)
        {
            this.waitTime = this.cdTime;
            this.anim.SetTrigger("att");
            Vector3 position = new Vector3(this.transform.position.x, this.transform.position.y + 0.3f, this.transform.position.z);
            GameObject curBullet = Instantiate(this.bullet, position, Quaternion.identity) as GameObject;
            this.setBullet(curBullet, this.attObject.tag == this.foeTag + "_army", this.disTo(this.attObject));
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // The nearest foe on x becomes the target.
        if (other.tag.StartsWith(this.foeTag) && (this.attObject == null || this.disTo(other.gameObject) < this.disTo(this.attObject)))
        {
            this.attObject = other.gameObject;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject == this.attObject)
        {
            this.attObject = null;
        }
    }

    private float disTo(GameObject target)
    {
        return Mathf.Abs(target.transform.position.x - this.transform.position.x);
    }

    public void hurtFun(int power)
    {
        if (this.isDead) return;
        this.HP -= power;
        this.blood.HP = this.HP;
        this.StartCoroutine(beingAttAnim());
        if (this.HP <= 0)
        {
            this.isDead = true;
            this.anim.SetTrigger("dead");
            // Without its colliders it is neither hit nor taken as a target any more.
            foreach (Collider2D c in this.GetComponentsInChildren<Collider2D>())
            {
                c.enabled = false;
            }
            this.deadFun();
            Destroy(this.gameObject, 1);
        }
    }

    private IEnumerator beingAttAnim()
    {
        this.image.color = new Color(1, 0, 0);
        yield return new WaitForSeconds(0.1f);
        this.image.color = this.isFreeze ? new Color(102f / 255, 102f / 255, 1) : new Color(1, 1, 1);
    }

    protected virtual void setBullet(GameObject curBullet, bool isArmy, float dis)
    {
    }

    protected virtual void deadFun()
    {
    }
}
