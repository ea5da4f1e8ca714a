using UnityEngine;

/// <summary>
/// An enemy: walks left, shoots allies, the hero and "we_tower" with Bullet_en, and on death
/// counts enRobotDead and drops its coins, sometimes also a T-coin, a reel or a rune.
/// </summary>
public class En_RobotController : RobotController
{
    private EnemyValue value;

    protected override void Awake()
    {
        base.Awake();
        this.foeTag = "we_collider";
        this.forward = -1;
    }

    public void setRobot(EnemyValue enemyValue)
    {
        this.value = enemyValue;
        this.setData(value.HP, value.ATT, value.Speed, (float)value.CD, value.attRange);
    }

    protected override void setBullet(GameObject curBullet, bool isArmy, float dis)
    {
        curBullet.GetComponent<Bullet_en>().setBullet(this.att, isArmy, dis);
    }

    /// <summary>
    /// dropRate is the percent chance of a second drop, one of T-coin, reel and rune; a reel is a
    /// news item not dropped yet, so with none left nothing comes.
    /// </summary>
    protected override void deadFun()
    {
        Goal_A_Battlefield.instance.enRobotDead++;
        this.drop(0).coinB = this.value.coinB;
        if (Random.Range(0, 100) < this.value.dropRate)
        {
            int kind = Random.Range(1, 4);
            if (kind == 1)
            {
                this.drop(1).coinT = this.value.coinT;
            }
            else if (kind == 2)
            {
                int news = GameLoader.instance.GetDropNews();
                if (news != 0) this.drop(2).reel = news;
            }
            else
            {
                this.drop(3).rune = Random.Range(1, 8);
            }
        }
    }

    private DropController drop(int kind)
    {
        GameObject obj = Instantiate(A_Resources.instance.dropObjs[kind], this.transform.position, Quaternion.identity) as GameObject;
        return obj.GetComponent<DropController>();
    }
}
