/*
 * Holds the game's balance tables as plain serializable lists and answers lookups against them by
 * level, tag, id or stage through predicate searches. Most getters index with FindIndex, so a
 * missing entry throws ArgumentOutOfRangeException, while GetStageData returns null and
 * GetLottoRoles returns an empty list instead.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class GameData
{
    public int fb_fans_switch;   //信心測試按鈕開關
    public StartUp startup;  //開始狀態
    public Store store;  //商店道具
    public List<HeroValue> bear_upgrade; //英雄升級數值
    public List<EnvirUpgrade1> envir_upgrade_1;  //環境升級數值
    public List<EnvirUpgrade2> envir_upgrade_2;  //環境升級數值
    public List<EnemyValue> enemy_list;  //敵人數值
    public List<RoleValue> role_list;    //英雄數值
    public List<StageData> level_list;   //關卡數值

    private class HeroSorter : IComparer<HeroValue>
    {
        public int Compare(HeroValue x, HeroValue y)
        {
            return x.level.CompareTo(y.level);
        }
    }

    public bool fbFansSwitch
    {
        get { return fb_fans_switch == 1; }
    }

    public HeroValue GetHeroData(int level)
    {
        //排序, 確保英雄Data由小到大
        bear_upgrade.Sort(new HeroSorter());
        // Sorts the shared list in place on each call, then treats level as a 1-based position.
        // This assumes levels run 1, 2, 3 without gaps: level 3 reads index 2, and level 0 or one
        // past the end throws.
        return bear_upgrade[level - 1];
    }

    public UpgradeCost GetUpgradeCost(int level)
    {
        // Takes the first row whose GetCost(level) is non-zero. With no such row, FindIndex
        // returns -1 and the indexer throws.
        EnvirUpgrade1 row = envir_upgrade_1[envir_upgrade_1.FindIndex(FindUpgrade(level))];
        // CostType becomes 0 only for an exact, case-sensitive "coin_b"; any other value maps to
        // 1, and a null CostType throws.
        UpgradeCost cost = new UpgradeCost()
        {
            CostType = row.CostType.Equals("coin_b") ? 0 : 1,
            CostValue = row.GetCost(level)
        };

        return cost;
    }

    private Predicate<EnvirUpgrade1> FindUpgrade(int level)
    {
        return delegate(EnvirUpgrade1 obj) {
            return !(obj.GetCost(level) == 0);
        };
    }

    public EnvirUpgrade2 GetEnvirValue(string tag)
    {
        return envir_upgrade_2[envir_upgrade_2.FindIndex(FindEnvir(tag))];
    }

    private Predicate<EnvirUpgrade2> FindEnvir(string tag)
    {
        return delegate(EnvirUpgrade2 obj) {
            return obj.envirName == tag;
        };
    }

    public RoleValue GetRoleValue(int id)
    {
        return role_list[role_list.FindIndex(FindRole(id))];
    }

    private Predicate<RoleValue> FindRole(int id)
    {
        return delegate(RoleValue obj) {
            return obj.typeId == id;
        };
    }

    public EnemyValue GetEnemyValue(bool boss, int id)
    {
        return enemy_list[enemy_list.FindIndex(FindEnemy(boss, id))];
    }

    private Predicate<EnemyValue> FindEnemy(bool boss, int id)
    {
        return delegate(EnemyValue obj) {
            // Boss entries are those whose enemyNo starts with B and others those starting with A,
            // compared after ToUpper so case does not matter. Entries starting with any other
            // letter never match, and a null enemyNo throws.
            if (boss) {
                return obj.enemyNo.ToUpper().StartsWith("B") && obj.enemyTypeNo == id;
            }
            return obj.enemyNo.ToUpper().StartsWith("A") && obj.enemyTypeNo == id;
        };
    }

    /// <summary>Null for a stage that the balance file does not hold.</summary>
    public StageData GetStageData(int stageIndex)
    {
        return level_list.Find(FindStage(stageIndex));
    }

    private Predicate<StageData> FindStage(int index)
    {
        return delegate(StageData obj) {
            return obj.LV == index;
        };
    }

    public List<RoleValue> GetLottoRoles(int lv)
    {
        // Returns every role at that lotto level in list order, or an empty list when none match.
        return role_list.FindAll(FindLevel(lv));
    }

    private Predicate<RoleValue> FindLevel(int lv)
    {
        return delegate(RoleValue obj) {
            return obj.lottoLV == lv;
        };
    }
}

public class StartUp
{
    public int coin_t;    //開局金幣
    public int coin_b;    //開局金幣
    public int coin_o;    //開局貝殼
}

public class Store
{
    public int coin_b_item_1;  //金幣x3商店價格
    public int coin_b_item_2;  //恢復商店價格
    public int coin_b_item_3;  //應援商店價格
    public int coin_o_item_1;  //金幣x3貝殼價格
    public int coin_o_item_2;  //恢復貝殼價格
    public int coin_o_item_3;  //應援貝殼價格

    public int lotto_item_1;   //巴丹杯
    public int lotto_item_2;   //貝爾杯
    public int lotto_item_3;   //春哥杯
}
