using UnityEngine;

/// <summary>
/// A rune card of the battle preparation: it shows how many of its rune the player holds, and a
/// held rune chosen becomes CurrentStageData.selectedRune (one rune a stage, used up at its end).
/// </summary>
public class RuneItemScript : PrepareItemScript
{
    public RuneObject sprites;

    protected override void Start()
    {
        base.Start();
        // Sprite names follow e_rune<Item value>, with "_o" marking the chosen state.
        Sprite[] sheet = Resources.LoadAll<Sprite>("E_PrepareBattle/Texture/e_prepare");
        check = System.Array.Find(sheet, s => s.name == "e_rune" + (int)sprites.runeType + "_o");
        uncheck = System.Array.Find(sheet, s => s.name == "e_rune" + (int)sprites.runeType);
        GetComponentInChildren<CreateNumberWithIcon>().number = GameLoader.instance.saveData.GetItem((int)sprites.runeType);
    }

    protected override bool chosen
    {
        get { return GameLoader.instance.currentStage.selectedRune == sprites.runeType; }
    }

    protected override bool Choose()
    {
        if (chosen)
            GameLoader.instance.currentStage.selectedRune = Item.None;
        else if (GameLoader.instance.saveData.GetItem((int)sprites.runeType) > 0)
            GameLoader.instance.currentStage.selectedRune = sprites.runeType;
        else
            return false;
        return true;
    }
}
