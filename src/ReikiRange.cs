/*
 * Declares empty start and 2D trigger handlers, so contacts with this range have no effect.
 */
using UnityEngine;

public class ReikiRange : MonoBehaviour
{
    void Start()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
      
    }

    void OnTriggerStay2D(Collider2D other)
    {
      
    }

    void OnTriggerExit2D(Collider2D other)
    {
       
    }
}
