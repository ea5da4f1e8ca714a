using UnityEngine;
using System.Collections;

public class MultiFriendsProgressScript : MonoBehaviour {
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
    /// On error the coroutine starts itself again, so it keeps retrying until a download succeeds.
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
            // Stored on the form so later instances for the same friend reuse the texture without
            // downloading it again.
            formData.image = www.texture;
            plane.material.mainTexture = formData.image;
        }
        else
        {
            StartCoroutine(DownloadIcon());
        }
    }
}
