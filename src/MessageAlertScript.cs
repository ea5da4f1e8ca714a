/*
 * Passes an action to the button's RetryButtonScript, which calls it on touch-up.
 */
using UnityEngine;

public class MessageAlertScript : MonoBehaviour
{
    public GameObject button;
    public TextMesh text;

    public void SetButtonAction(RetryButtonScript.ButtonAction action)
    {
        button.GetComponent<RetryButtonScript>().SetAction(action);
    }
}
