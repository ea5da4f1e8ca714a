/*
 * Tests of the save model: a new game's start values and its save file, a save and reload,
 * recovery of a damaged save, values read from the balance file, and the currency bar. Each test
 * opens a Scene, which gives it its own data folder and an empty engine. It then calls SignIn,
 * which hands the balance file to Generator and makes a GameLoader whose Facebook id "p1" names
 * the save files. NewGame or LoadSave must run before saveData is read.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ModelTests
{
    [Fact]
    public void NewGameHasTheStartValuesAndIsSaved()
    {
        using (var scene = new Scene())
        {
            // The second argument is left empty. The id "p1" from SignIn is why the save file must
            // appear as p1.sav.
            Scene.SignIn().NewGame("SAVE_KEY", "");
            PlayerData d = GameLoader.instance.saveData;
            Assert.Equal(new[] { 1000, 10, 5, 1, 1, 1 }, new[] { d.Coin, d.TCoin, d.Onigiri, d.StageProgress, d.EnergyMaxLevel, d.Hero.HeroLevel });
            Assert.Equal(100, d.EnergyMax);
            Assert.Equal(1000, d.TowerHP);
            Assert.True(File.Exists(Path.Combine(scene.dataPath, "p1.sav")));
        }
    }

    [Fact]
    public void SavedGameLoadsBackTheSame()
    {
        using (new Scene())
        {
            GameLoader loader = Scene.SignIn();
            loader.NewGame("SAVE_KEY", "");
            PlayerData d = loader.saveData;
            d.Coin = 1234;
            // Made first in this scene, s gets serial 1. The Soldier(5) below gets 2.
            var s = new Soldier(3) { Level = 4 };
            d.GetSolderList().Add(new Soldier(5));
            d.GetSolderList().Add(s);
            // Only party slot 1 is filled. After the reload that slot must point at the reloaded
            // list's second soldier, not at a separate copy.
            d.SaveParty(new Soldier[] { null, s, null, null, null });
            d.AddItem(2);
            // Two adds and one use of item 2 leave a count of 1, while item 1, never added, reads
            // 0.
            d.AddItem(2);
            d.UseItem(2);
            d.AddTreasure(new Treasure(1, 6));
            d.Hero.HeroLevel = 3;
            loader.SaveData();

            // Loading the same key builds a new PlayerData from disk, so each assertion below
            // checks a value that was written and read back.
            loader.LoadSave("SAVE_KEY", "");
            PlayerData r = loader.saveData;
            Assert.NotSame(d, r);
            Assert.Equal(1234, r.Coin);
            Assert.Equal(2, r.GetSolderList().Count);
            Soldier[] party = r.GetParty();
            Assert.Null(party[0]);
            Assert.Same(r.GetSolderList()[1], party[1]);
            Assert.Equal(new[] { 3, 4, 1 }, new[] { party[1].SoldierType, party[1].Level, party[1].SN });
            Assert.Equal(new[] { 0, 1 }, new[] { r.GetItem(1), r.GetItem(2) });
            Assert.Equal(6, r.GetTreasureList()[0].id);
            Assert.Equal(3, r.Hero.HeroLevel);
            // Two soldiers were saved, so the next soldier made must take serial 3 and not reuse
            // one.
            Assert.Equal(3, new Soldier(1).SN);
        }
    }

    [Fact]
    public void DamagedSaveFallsBackToTheBackupAndNoSaveStartsANewGame()
    {
        using (var scene = new Scene())
        {
            GameLoader loader = Scene.SignIn();
            // No save exists yet, so LoadSave starts a new game with the start coin of 1000.
            loader.LoadSave("SAVE_KEY", "");
            Assert.Equal(1000, loader.saveData.Coin);
            loader.saveData.Coin = 77;
            loader.SaveData();
            // Only the main file is damaged. Coin 77 can come back only from a copy written by the
            // SaveData call above.
            File.WriteAllText(Path.Combine(scene.dataPath, "p1.sav"), "damaged");
            loader.LoadSave("SAVE_KEY", "");
            Assert.Equal(77, loader.saveData.Coin);
        }
    }

    [Fact]
    public void GeneratorAnswersFromTheBalanceFile()
    {
        using (new Scene())
        {
            Scene.SignIn().NewGame("SAVE_KEY", "");
            var soldier = new Soldier(5, 3);
            // The expected numbers are the balance file's values for new Soldier(5, 3).
            Assert.Equal(new[] { 420, 60, 600 }, new[] { soldier.HP, soldier.ATK, soldier.LevelUpCost });
            Assert.Equal(20, GameLoader.instance.saveData.Hero.ATK);
            UpgradeCost cost = Generator.GenerateEnvirUpgradeCost(3);
            Assert.Equal(new[] { 0, 2000 }, new[] { cost.CostType, cost.CostValue });
            // Cost type and value both change between levels 3 and 7.
            cost = Generator.GenerateEnvirUpgradeCost(7);
            Assert.Equal(new[] { 1, 10 }, new[] { cost.CostType, cost.CostValue });
            Assert.Equal(4, Generator.GetLottoRoles(2).Count);
            Assert.Equal(3450, Generator.LoadStageData(60).towerHP);
        }
    }

    [Fact]
    public void SetMoneyLowersCoinsAndShowsThem()
    {
        using (new Scene())
        {
            Scene.SignIn().NewGame("SAVE_KEY", "");
            B_Coin_Control bar = Scene.Currency();
            // The amount is signed, so -100 takes 1000 down to 900. The single frame lets the bar
            // redraw.
            B_Coin_Control.instance.setMoney(-100);
            Engine.Run(1);
            Assert.Equal(900, GameLoader.instance.saveData.Coin);
            Assert.Equal(900, bar.coin.value);
            // The coin display holds three children for 900, one per digit as the assertion
            // expects.
            Assert.Equal(3, bar.coin.transform.childCount);
        }
    }
}
