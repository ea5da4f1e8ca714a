/*
 * Enemy projectile. setBullet takes damage, an army-or-air flag and a distance, then either moves
 * a magic bullet to x minus that distance at y 0 or pushes a physical one with a force mirrored
 * toward negative x. Start sets a lifetime of destroyTime and removes gravity from magic bullets,
 * and Update turns physical bullets along their velocity. Touching a collider tagged
 * we_collider_army or we_collider_air damages a hero, tower or robot picked by the collider's
 * name, runs attEven and, unless isAOE, removes the bullet.
 */
using UnityEngine;

public class Bullet_en : MonoBehaviour
{
    public bool isAOE;
    public bool isMagic;
    public float destroyTime;
    public Vector2 armyForce;
    public Vector2 airForce;
    int power;
    // Start is called before the first frame update
    Rigidbody2D rb;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        Destroy(this.gameObject, destroyTime);
        if (isMagic)
        {
            rb.gravityScale = 0;
        }
    }
    public void setBullet(int att, bool isArmy, float dis) {
        power = att;
        if (isMagic) {
            Vector3 pos = gameObject.transform.position;
            gameObject.transform.position = new Vector3(pos.x - dis, 0, pos.z);

        }
        else if (isArmy)
        {
            // With a nonzero y part the x force is scaled by dis: armyForce (5, 3) with dis 2
            // gives (-10, 3), while armyForce (5, 0) gives (-5, 0) whatever dis is.
            if (armyForce.y == 0)// 不考慮試下拋物線
            {
                setBulletForce(new Vector2(-armyForce.x, armyForce.y));
            }
            else
            {
                setBulletForce(new Vector2(-armyForce.x * dis, armyForce.y));
            }
        }
        else
        {
            if (airForce.y == 0)
            {
                setBulletForce(new Vector2(-airForce.x, airForce.y));

            }
            else
            {
                setBulletForce(new Vector2(-airForce.x * dis, airForce.y));

            }
        }


    }
    void setBulletForce(Vector2 force)
    {
        // The body is looked up here so this call does not depend on Start having cached rb.
        rb = GetComponent<Rigidbody2D>();
        if (force.y == 0)
        {
            rb.gravityScale = 0;
        } 
        rb.AddForce(force);
    }
    // Update is called once per frame
    void Update()
    {
        if (!isMagic)
        {
            // Radians times 360/2/PI give degrees, and the added 180 means a bullet moving
            // straight left at velocity (-1, 0) gets 180 + 180 = 360 degrees, the sprite's
            // unrotated direction.
            gameObject.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(rb.velocity.y, rb.velocity.x) * 360 / 2 / Mathf.PI + 180);
        }

    }

     void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "we_collider_army" || other.tag == "we_collider_air")
        { //是召喚物 攻撃，否則危牆壁
            try
            {
                if (other.name == "hearCollider")//如果是主角auto補正
                {
                    if (other != null && other.gameObject != null)
                    { //而且參照還存在
                        other.GetComponent<HeroCollider>().hearCon.hurtFun(power);
                    }
                }
                else if (other.name == "we_tower")
                {
                    if (other != null && other.gameObject != null)
                    { //而且參照還存在
                        other.GetComponent<TowerController>().hurtFun(power);
                    }
                }
                else
                {
                    if (other != null && other.gameObject != null)
                    { //而且參照還存在
                        other.GetComponent<WeCollider>().robotCon.hurtFun(power);
                    }
                }
                attEven();
                if (!isAOE)
                {
                    // Zeroing the box collider before the short-delayed Destroy keeps the bullet
                    // from hitting a second target in the meantime.
                    GetComponent<BoxCollider2D>().size = Vector2.zero;
                    Destroy(gameObject, 0.001f);
                }
            }
            catch (System.Exception e)
            {
                print("exception:" + e.StackTrace);
            }
            
        }
    }

    public virtual void attEven() { }
}
