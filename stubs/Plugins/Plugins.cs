// Stand-ins for outside plug-ins the game calls: Google's analytics plug-in (GoogleAnalyticsV3,
// EventHitBuilder: an event is printed, not sent), the effects pack's CFX_Demo_Translate (a
// behaviour that is only switched off) and the Socket.IO plug-in's namespace (nothing in it is used).
using UnityEngine;

namespace SocketIO { internal class Namespace { } } // a namespace needs a type to be seen from another assembly

public class EventHitBuilder
{
    public string category, action;
    public EventHitBuilder SetEventCategory(string s) { category = s; return this; }
    public EventHitBuilder SetEventAction(string s) { action = s; return this; }
}

public class GoogleAnalyticsV3 : MonoBehaviour
{
    static GoogleAnalyticsV3 current;
    /// The scene's tracker, or a detached one when the scene has none.
    public static GoogleAnalyticsV3 instance { get { return current ?? (current = new GoogleAnalyticsV3()); } }

    void Awake() { current = this; }

    public void LogEvent(EventHitBuilder b) { Debug.Log("[analytics] " + b.category + " / " + b.action); }
}

public class CFX_Demo_Translate : MonoBehaviour { }
