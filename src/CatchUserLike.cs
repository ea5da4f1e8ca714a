/*
 * Holds a list of string-to-string dictionaries as its only data.
 */
using UnityEngine;
using IFacebook;
using System.Collections.Generic;

public class CatchUserLike
{
	public List<Dictionary<string, string>> data;
}
