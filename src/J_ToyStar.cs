/*
 * Static values for the round number and the drawn toy; J_Message uses role_Toy to pick its toy.
 */
using UnityEngine;

public class J_ToyStar {
    public static int Toy_Star = 1;   // 第幾輪
    public static int role_Toy;  // 抽玩具的編號
}
