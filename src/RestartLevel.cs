/*
 * Reloads the current scene on a press. If the ambiance manager exists, it is first told which
 * scene is loading.
 */
using UnityEngine;

public class RestartLevel : MonoBehaviour {

	void OnMouseUpAsButton()
	{
		if (Ambiance.instance)
		{
			Ambiance.instance.ChangeScene(Application.loadedLevelName);
		}

		Application.LoadLevel(Application.loadedLevelName);
	}

	void OnClick()
	{
		if (Ambiance.instance)
		{
			Ambiance.instance.ChangeScene(Application.loadedLevelName);
		}
		Application.LoadLevel(Application.loadedLevelName);
	}
}
