/*
 * Queues alert objects hidden and shows them one at a time, oldest first. Update activates the
 * first queued alert once no alert is current. current is never cleared here, so the next alert
 * appears only after the current object is destroyed, which Unity's null check then reports.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AlertStack : MonoBehaviour {
    private List<GameObject> alerts;
    private GameObject current;

    private static AlertStack _instance = null;
    /// <summary>
    /// Set in Awake, so the last AlertStack to wake is the one callers reach.
    /// </summary>
    public static AlertStack instance { get { return _instance; } private set { _instance = value; } }

    private void Awake()
    {
        _instance = this;
        current = null;
        alerts = new List<GameObject>();
    }

    // Use this for initialization
    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (current == null && alerts.Count > 0)
        {
            current = alerts[0];
            alerts.RemoveAt(0);
            if (current != null)
            {
                current.SetActive(true);
            }
        }
	}

    public void PushAlertIn(GameObject alert)
    {
        // Hidden on push so it stays invisible until its turn.
        alert.SetActive(false);
        alerts.Add(alert);
    }
}
