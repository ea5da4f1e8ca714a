/*
 * Holds the goal array that LitJson maps from the list reply by member name.
 */
using UnityEngine;

using System.Collections.Generic;
using LitJson;
public class GetGoalList {
	public List<GetGoalList_Data> goalList;
}
