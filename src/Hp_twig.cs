/*
 * Health bar: assigning value passes it to updataHpSprite, which writes the raw number to hpValue
 * and scales the bar sprite's width by HP over maximum, clamped to 0 through 1.
 */
using UnityEngine;

public class Hp_twig : MonoBehaviour
{
    public SpriteRenderer hpSprite;  //hp條的參考
    public IntForImage hpValue;
    public IntForImage maxVale;
    int _value;

    public int value
    {
        get
        {
            return _value;
        }

        set
        {
            _value = value;
            updataHpSprite(_value);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    public void updataHpSprite(int _hp)
    {
        hpValue.value = _hp;

        float hpPercentage;
        if (_hp < 0) {
            hpPercentage = 0f;
        }
        else if (_hp <= maxVale.value) {
            // For example 30 of a maximum 120 gives 0.25; HP above the maximum shows a full bar.
            hpPercentage = (float)_hp / (float)maxVale.value;
        }
        else {
            hpPercentage = 1f;
        }

        hpSprite.transform.localScale = new Vector3(hpPercentage, 1, 1);
    }
}
