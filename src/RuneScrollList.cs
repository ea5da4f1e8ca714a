/*
 * Supplies ScrollList with its item count from itemList and, for each spawned object at index i,
 * gives its RuneItemScript the RuneObject at i.
 */
using UnityEngine;
using System.Collections.Generic;

public class RuneScrollList : ScrollList
{
    public List<RuneObject> itemList;

    public RuneScrollList()
    {

    }

    public override void InitParameters()
    {

    }

    public override void SetupForObject(int index, GameObject obj)
    {
        RuneItemScript script = obj.GetComponent<RuneItemScript>();
        script.sprites = itemList[index];
    }

    public override int GetCount()
    {
        return itemList.Count;
    }
}
