/*
 * Static slot for the current treasure that the F_ scripts read.
 */
using UnityEngine;

public class F_Data  {
	public static Treasure treasure;
	public static GameObject treasure_Obj;
}
