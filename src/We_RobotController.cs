using UnityEngine;

/// <summary>
/// An ally from the party or the friend's team: walks right, shoots enemies and the enemy tower
/// with Bullet_we, and on death counts weRobotDead.
/// </summary>
public class We_RobotController : RobotController
{
    public void setRobot(Soldier soldier)
    {
        this.setData(soldier.HP, soldier.ATK, soldier.Speed, soldier.CD, soldier.AttRange);
    }

    protected override void setBullet(GameObject curBullet, bool isArmy, float dis)
    {
        curBullet.GetComponent<Bullet_we>().setBullet(this.att, isArmy, dis);
    }

    protected override void deadFun()
    {
        Goal_A_Battlefield.instance.weRobotDead++;
    }
}
