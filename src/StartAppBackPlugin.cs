using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour
{
	void Start()
	{
		// Requests an ad when this object starts.
		StartApp.StartAppWrapper.loadAd();
	}
	
	void Update()
	{
		//if back is pressed, call onBackPress method or back button will not work correctly
		if (Input.GetKeyUp(KeyCode.Escape) && !StartApp.StartAppWrapper.onBackPressed(this.name))
		{
			//button back press was unsuccessful, so exit app
			exit();
		}
	}

    void exit()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }
}
