/*
 * Dropped pickup that pops upward with a random sideways push, picks a pickup sound from typ, and
 * is kept inside the horizontal range read from HeroMove at Start. It falls until y -1.5, then
 * freezes as kinematic, and after destroyTime seconds fires the animator's timeOut trigger;
 * destroySelf removes the object.
 */
using UnityEngine;

public class DropController : MonoBehaviour
{
    public string typ;
    float minX;
    float maxX;
    float destroyTime = 5;
    [HideInInspector]
    public AudioSource eatMus;

    [HideInInspector]
    public int coinB;
    [HideInInspector]
    public int coinT;
    [HideInInspector]
    public int reel;
    [HideInInspector]
    public int rune;

    [HideInInspector]
    public Animator anim;
    Rigidbody2D rg;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        rg = GetComponent<Rigidbody2D>();
        Invoke("timeOut", destroyTime);
        // The sideways part is drawn from -60 to 60 with a fixed upward 300, so drops scatter to
        // either side.
        rg.AddForce(new Vector2(Random.Range(-60f, 60f), 300));
        // A typ other than these four leaves eatMus null.
        if (typ== "coinB"|| typ == "coinT")
        {
            eatMus = setSound("sound_coin_got");
        }
        else if (typ == "reel" || typ == "rune")
        {
            eatMus = setSound("sound_box_got");
        }

        HeroMove heroMove = GameObject.Find("HearMoveCon").GetComponent<HeroMove>();

        minX = heroMove.minX;
        maxX = heroMove.maxX;

        if (transform.position.y < -1f) {
            transform.position = new Vector3(transform.position.x, -1, transform.position.z);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The kinematic check makes the snap happen once; afterwards the body no longer falls
        // under gravity.
        if (gameObject.transform.position.y <= -1.5f&&!rg.isKinematic)
        {
            transform.position = new Vector3(transform.position.x, -1.5f, transform.position.z);
            rg.isKinematic = true;
        }

        if (transform.position.x > maxX)
        {
            transform.position=new Vector3(maxX, transform.position.y, transform.position.z); 
        }else if (transform.position.x < minX) {
            transform.position = new Vector3(minX, transform.position.y, transform.position.z);
        }
    }

    public void setDropData()
    { //重新設定
    }

    public void destroySelf() { //動畫述執行完結束
        Destroy(this.gameObject);
    }

    void timeOut() {
        anim.SetTrigger("timeOut");         
    }


    AudioSource setSound(string soundName)
    { //先new出音源，用以管理開源
        AudioClip mus = Resources.Load(soundName) as AudioClip;
        // The sound lives on a child object, so it is destroyed together with the drop; a missing
        // resource leaves the clip null.
        GameObject objMus = new GameObject();
        objMus.transform.parent = gameObject.transform;
        AudioSource sou = objMus.AddComponent<AudioSource>();
        sou.clip = mus;
        sou.loop = false;
        sou.playOnAwake = false;
        return sou;
    }
}
