/*
 * Parses an enemy code such as "B3_1.5" into upper-cased typeId "B3" and delay 1.5; isBoss then
 * checks the leading B and typeSN reads 3.
 */
using UnityEngine;

public class EnemyCall
{
    public float dTime;
    public string typeId;//哪種敵人 0=無 b=boss 其他一般兵；後面的數字代表種類
    public bool isBoss { get { return typeId.ToLower().StartsWith("b"); } }
    public int typeSN { get { return (int.Parse(typeId.Substring(1))); } }
    public EnemyCall(string enemyCode)
    {
        string[] parts = enemyCode.Split("_".ToCharArray());
        typeId = parts[0].ToUpper();
        dTime = float.Parse(parts[1]);
    }
}
