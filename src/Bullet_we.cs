/*
 * Player-side projectile aimed toward positive x. setBullet stores damage, then either places a
 * magic bullet at x plus the distance on y 0 or applies armyForce or airForce, scaling x by the
 * distance when the force has a vertical part. Hits count only on colliders tagged
 * en_collider_army or en_collider_air; one named en_tower is damaged through TowerController_en
 * and any other through its EnCollider's robotCon.
 */
using UnityEngine;

public class Bullet_we : MonoBehaviour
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
            gameObject.transform.position= new Vector3(pos.x + dis, 0, pos.z);
        }
        else if (isArmy)
        {
            if (armyForce.y == 0)// 不考慮試下拋物線
            {
                // With y 0 the force is used as given, and setBulletForce also turns off gravity,
                // so the bullet travels in a straight line.
                setBulletForce(new Vector2(armyForce.x, armyForce.y));
            }
            else
            {
                setBulletForce(new Vector2(armyForce.x * dis, armyForce.y));
            }
        }
        else
        {
            if (airForce.y == 0)
            {
                setBulletForce(new Vector2(airForce.x, airForce.y));

            }
            else
            {
                setBulletForce(new Vector2(airForce.x * dis, airForce.y));

            }
        }


    }
    void setBulletForce(Vector2 force)
    {
        // Looked up again here so the call does not rely on Start having cached rb.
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
            // Radians times 360/2/PI give degrees, so a bullet moving right at velocity (1, 0)
            // gets 0 degrees and one moving up-right at (1, 1) gets 45.
            gameObject.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(rb.velocity.y, rb.velocity.x) * 360 / 2 / Mathf.PI );
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "en_collider_army" || other.tag == "en_collider_air")
        { //是召喚物 攻撃，否則危牆壁
            try
            {
                if (other.name == "en_tower")
                {
                    if (other != null && other.gameObject != null)
                    { //而且參照還存在
                        other.GetComponent<TowerController_en>().hurtFun(power);
                    }
                }
                else {
                    if (other != null && other.gameObject != null)
                    { //而且參照還存在
                        other.GetComponent<EnCollider>().robotCon.hurtFun(power);
                    }
                }

               
                if (!isAOE)
                {
                    // Shrinking the collider to zero before the brief Destroy delay stops this
                    // bullet from registering a second hit.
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
}
