using UnityEngine;

/// <summary>
/// Lets bullets reach the hero's controller from the collider they hit.
/// </summary>
public class HeroCollider : MonoBehaviour
{
    public HeroController hearCon;
    // Start is called before the first frame update
    void Start()
    {

    }
}
