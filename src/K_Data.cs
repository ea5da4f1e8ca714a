/*
 * Static values shared by the soldier screens; K_LeaveTeam and K_Sell_Message match soldiers by
 * sellSn.
 */
using UnityEngine;

public class K_Data  {
    public static int sellSn = -1;
    public static int sellImage = -1;
    public static int sellLv = -1;
    public static int clickNumber;
    public static bool scrollClick;
    public static bool scrollTouch;
    public static bool canJoinTeam;
}
