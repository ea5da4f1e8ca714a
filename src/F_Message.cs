/*
 * Button on a treasure message. On touchUpButton it turns the stored treasure into a saved item,
 * removes the treasure, saves, reloads TreasureList and destroys the message. It then requests the
 * goal10 bonus when items 1 to 7 all have a count above zero.
 */
using UnityEngine;

public class F_Message : RSButton2D {
    public GameObject message;
    public SpriteRenderer stone;
    Treasure treasure;

    public Sprite[] stones;

    public override void Start()
    {
    }

    public override void touchUpButton()
    {

		GameLoader.instance.saveData.AddItem(treasure.id);
        GameLoader.instance.saveData.RemoveTreasure(treasure);
        GameLoader.instance.SaveData();
        TreasureList.instance.ReloadTreasuresWithAnimation(false);
        TreasureList.instance.ClickMask(false);
        Destroy(this.message);

        bool isFinished = GameLoader.instance.saveData.GetItem(1) > 0 && GameLoader.instance.saveData.GetItem(2) > 0 && GameLoader.instance.saveData.GetItem(3) > 0 && GameLoader.instance.saveData.GetItem(4) > 0
                        && GameLoader.instance.saveData.GetItem(5) > 0 && GameLoader.instance.saveData.GetItem(6) > 0 && GameLoader.instance.saveData.GetItem(7) > 0;

		if(isFinished)
            GameLoader.instance.GetGoalBonus("goal10", true);
    }

    /// <summary>
    /// Must run before a tap, since touchUpButton uses the stored treasure; ids start at 1, so id 1
    /// picks stones[0].
    /// </summary>
    public void SetStone(Treasure t)
    {
        this.treasure = t;
        this.stone.sprite = this.stones[treasure.id - 1];
    }

    void OnDestroy()
    {
        TreasureList.instance.ReloadTreasuresWithAnimation(false);
    }
}
