/*
 * Persists across level loads and covers the whole screen with loadingTexture while a level is
 * loading.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

    //Bool
    private bool loading = false;

    //Texture
    public Texture loadingTexture;

    void Start()
    {
        // Without this the object would be destroyed by the very load it should cover.
        DontDestroyOnLoad(this.gameObject);
    }

	void Update () {
	    if (Application.isLoadingLevel == true)
        {
            loading = true;
        }
        else
        {
            loading = false;
        }
	}

    void OnGUI()
    {
        if (loading == true)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadingTexture);
        }
    }
}
