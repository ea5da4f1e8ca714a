using UnityEngine;

/// <summary>
/// A card of a battle-preparation list that the player chooses for the stage (a rune, a friend):
/// a tap chooses it or takes the choice back, a sideways drag scrolls the list instead, as on the
/// skill cards. The card shows check while it is the choice.
/// </summary>
public abstract class PrepareItemScript : MonoBehaviour
{
    public Sprite check;
    public Sprite uncheck;
    AudioClip sound_yes;
    AudioClip sound_no;
    bool clicked = false;
    Vector3 mousePosition;

    /// <summary>True while CurrentStageData holds this card's choice.</summary>
    protected abstract bool chosen { get; }

    /// <summary>Chooses the card, or takes it back when chosen; false when it may not be chosen.</summary>
    protected abstract bool Choose();

    protected virtual void Start()
    {
        sound_yes = Resources.Load<AudioClip>("sound_but_yes");
        sound_no = Resources.Load<AudioClip>("sound_but_no");
    }

    void Update()
    {
        // One choice at a time: another card may take it over, so each card follows the stage data.
        GetComponent<SpriteRenderer>().sprite = chosen ? check : uncheck;
    }

    void OnMouseDown()
    {
        mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        clicked = true;
    }

    void OnMouseUp()
    {
        if (clicked)
        {
            Background_Sound_Control.instance.PlaySound(Choose() ? sound_yes : sound_no);
        }
    }

    void OnMouseDrag()
    {
        if (Mathf.Abs(mousePosition.x - Camera.main.ScreenToWorldPoint(Input.mousePosition).x) > 0.2f)
        {
            clicked = false;
        }
    }
}
