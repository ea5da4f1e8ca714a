/*
 * A component with a Strings hashtable field and an empty Start method.
 */
using System.Collections;
using UnityEngine;


public class BraravoTestLang : MonoBehaviour
{
    Hashtable Strings;
    // Use this for initialization
    void Start()
    {
    }
}
