/*
 * Keeps the saved news entries, merges incoming lists into them by newsId, and sets newsRdFinish,
 * newsUrlFinish, newsFbFinish or isDropped per id. Lookups by id index with FindIndex directly, so
 * an id not in the list throws ArgumentOutOfRangeException.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ProtoBuf;

[System.Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class NewsList
{
	[ProtoMember(1)]
	public List<NewsForm> 	game4NewsList;

    public NewsList()
    {
        this.game4NewsList = new List<NewsForm>();
    }

    public void UpdateNews(List<NewsForm> list)
    {
        for(int i = 0; i < list.Count; i++) {
            // Known ids are updated in place and keep their flags. New ones are added as the same
            // object, not a copy, and a repeated id later in the list updates the entry added
            // earlier.
            if(game4NewsList.FindIndex(CheckNews(list[i].newsId)) >= 0) {
                game4NewsList[game4NewsList.FindIndex(CheckNews(list[i].newsId))].Update(list[i]);
            }
            else {
                game4NewsList.Add(list[i]);
            }
        }
    }

    private Predicate<NewsForm> CheckNews(int pk)
    {
        return delegate(NewsForm obj) {
            return obj.newsId == pk;
        };
    }

    public NewsForm GetNewsInfo(int pk)
    {
        return game4NewsList[game4NewsList.FindIndex(CheckNews(pk))];
    }

    public List<NewsForm> GetDropNews()
    {
        // Returns the entries whose isDropped is still false.
        return game4NewsList.FindAll(Drop());
    }

    private Predicate<NewsForm> Drop()
    {
        return delegate(NewsForm obj) {
            return !obj.isDropped;
        };
    }

    public void setDropped(int pk)
    {
        game4NewsList[game4NewsList.FindIndex(CheckNews(pk))].isDropped = true;
    }

    public void setReaded(int pk)
    {
        game4NewsList[game4NewsList.FindIndex(CheckNews(pk))].newsRdFinish = true;
    }

    public void setUrled(int pk)
    {
        game4NewsList[game4NewsList.FindIndex(CheckNews(pk))].newsUrlFinish = true;
    }

    public void setPostFB(int pk)
    {
        game4NewsList[game4NewsList.FindIndex(CheckNews(pk))].newsFbFinish = true;
    }
}
