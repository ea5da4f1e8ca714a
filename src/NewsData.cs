/*
 * Serializable record of one news item with its title, content, link and three award type and
 * value pairs.
 */
using System;

[System.Serializable]
public class NewsData
{
	public int 		newsId;
	public string 	newsTitle;
	public string 	newsContent;
	public string 	newsUrl;
	public int 		newsRdAwardType;
	public int 		newsRdAwardValue;
	public int 		newsFbAwardType;
	public int 		newsFbAwardValue;
	public int 		newsUrlAwardType;
	public int 		newsUrlAwardValue;
}
