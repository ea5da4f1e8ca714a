using System.Collections.Generic;

/// <summary>
/// The Graph "picture" object: {"data":{"url":...,"is_silhouette":...}}.
/// </summary>
public class PictureForm
{
	public Dictionary<string, object> data;

	public string Url
	{
		get { return (string)data["url"]; }
	}
}
