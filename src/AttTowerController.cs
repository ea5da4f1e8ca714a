using UnityEngine;

/// <summary>
/// The archer tower on "attTower": an ally that neither walks nor is hit. It shoots the enemies in
/// its range every attCD seconds, with the attack of the save's ArcherTowerLevel.
/// </summary>
public class AttTowerController : We_RobotController
{
    public float attCD = 1;
    [HideInInspector]
    public int or_att;

    void Start()
    {
        this.or_att = Generator.GenerateEnvirValue("tower_att", GameLoader.instance.saveData.ArcherTowerLevel);
        this.att = this.or_att;
        this.cdTime = this.attCD;
    }
}
