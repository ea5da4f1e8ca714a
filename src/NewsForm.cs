/*
 * News entry serialized through protobuf under fixed member numbers, holding content and award
 * fields plus four completion flags.
 */
using UnityEngine;
using System;
using ProtoBuf;

[System.Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class NewsForm
{
	[ProtoMember(1)]
	public int 		newsId = 0;
    [ProtoMember(2)]
	public string 	newsTitle;
    [ProtoMember(3)]
	public string 	newsContent;
    [ProtoMember(4)]
	public string 	newsUrl;
    [ProtoMember(5)]
    public int 		newsRdAwardType = 0;
    [ProtoMember(6)]
	public int 		newsRdAwardValue = 0;
    [ProtoMember(7)]
	public bool 	newsRdFinish = false;
    [ProtoMember(8)]
	public int 		newsFbAwardType = 0;
    [ProtoMember(9)]
	public int 		newsFbAwardValue = 0;
    [ProtoMember(10)]
	public bool 	newsFbFinish = false;
    [ProtoMember(11)]
	public int 		newsUrlAwardType = 0;
    [ProtoMember(12)]
	public int 		newsUrlAwardValue = 0;
    [ProtoMember(13)]
	public bool 	newsUrlFinish = false;
    [ProtoMember(14)]
    public bool     isDropped = false;

    /// <summary>
    /// Copies content and award fields from an incoming entry but leaves newsRdFinish,
    /// newsFbFinish, newsUrlFinish and isDropped untouched, so refreshing a known entry keeps its
    /// local progress.
    /// </summary>
    public void Update(NewsForm news)
    {
        this.newsId = news.newsId;
        this.newsTitle = news.newsTitle;
        this.newsContent = news.newsContent;
        this.newsUrl = news.newsUrl;
        this.newsRdAwardType = news.newsRdAwardType;
        this.newsRdAwardValue = news.newsRdAwardValue;
        this.newsFbAwardType = news.newsFbAwardType;
        this.newsFbAwardValue = news.newsFbAwardValue;
        this.newsUrlAwardType = news.newsUrlAwardType;
        this.newsUrlAwardValue = news.newsUrlAwardValue;
    }
}
