using UnityEngine;
using System.Collections;

public class OneFriendsProgressScript : MonoBehaviour {
    public MeshRenderer plane;
    private string url;
    public FriendsListForm formData;

	// Use this for initialization
	void Start () {
        if (formData.image == null)
        {
            StartCoroutine(DownloadIcon());
        }
        else
        {
            plane.material.mainTexture = formData.image;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetImageUrl(string urlString)
    {
        url = urlString;
    }

    /// <summary>
    /// On error it calls itself again, so the download repeats until it succeeds.
    /// </summary>
    IEnumerator DownloadIcon()
    {
        // Start a download of the given URL
        WWW www = new WWW(url);

        // Wait for download to complete
        yield return www;
        // assign texture
        if (www.error == null)
        {
            // Cached on the shared form so later instances skip the download.
            formData.image = www.texture;
            plane.material.mainTexture = formData.image;
        }
        else
        {
            StartCoroutine(DownloadIcon());
        }
    }
}
