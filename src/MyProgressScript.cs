using UnityEngine;
using System.Collections;

public class MyProgressScript : MonoBehaviour {
    public MeshRenderer plane;

	// Use this for initialization
	void Start () {
        // Reuses the player's picture once any instance has downloaded it.
        if (GameLoader.instance.fbForm.image == null)
        {
            StartCoroutine(DownloadIcon());
        }
        else
        {
            plane.material.mainTexture = GameLoader.instance.fbForm.image;
        }        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator DownloadIcon()
    {
        // Start a download of the given URL
        string url = GameLoader.instance.fbForm.picture.Url;
        WWW www = new WWW(url);

        // Wait for download to complete
        yield return www;

        // assign texture
        if (www.error == null)
        {
            GameLoader.instance.fbForm.image = www.texture;
            plane.material.mainTexture = www.texture;
        }
        else
        {
            // On failure it restarts and keeps retrying with no delay until the picture loads.
            StartCoroutine(DownloadIcon());
        }
    }
}
