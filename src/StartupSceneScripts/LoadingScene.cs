/*
 * Runs a coroutine in the loading scene that waits for the game to stop advancing, saves, then
 * picks and loads the scene named by the static s_nextScene. The scene name and screen orientation
 * depend on DataManager.IsLandscape(): the landscape branch uses plain scene names, while the
 * other branch uses " Port" scenes for most targets and forces Portrait for them. In that branch
 * Startup and User Creation force LandscapeLeft instead, and Stadium leaves the orientation alone.
 * PostLogin skips both the save and the scene load.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour
{
    /// <summary>
    /// Read only when Load runs, so it has to be set before this scene is loaded.
    /// </summary>
    public static SceneID s_nextScene;

    void Start()
    {
        StartCoroutine(Load());
    }

    private IEnumerator Load()
    {
        // must yield twice to ensure loading screen is fade in succesfully
        yield return null;
        yield return null;

		// Polls once per frame while GameController reports it is advancing; the save and the
		// scene change happen only after IsAdvancing() turns false. With no GameController the
		// wait is skipped.
		if (GameController.Instance != null)
			while (GameController.Instance.IsAdvancing())
				yield return null;


		// if we are loading matchday, trigger the forceloss PlayerPref
		if (s_nextScene == SceneID.MatchDay)
		{
			// Kept in PlayerPrefs, so the value persists past the scene change.
			PlayerPrefs.SetInt("ForceLoss",1);
		}

		//Don't save the game if we are at the LoginScreen
		if (s_nextScene != SceneID.PostLogin)
		{
		    //Save game on every loading scene to preven data loss
		    DataManager.Instance.SaveGame();
		    // One frame passes after SaveGame before the next scene is chosen.
		    yield return null; ;
		}

		
        string nextSceneName = string.Empty;

        if (DataManager.IsLandscape())
        {
            switch (s_nextScene)
            {
                case SceneID.Startup:
                    nextSceneName = "Startup";
                    break;

                case SceneID.UserCreation:
                    nextSceneName = "User Creation";
                    break;

                case SceneID.Loading:
                    nextSceneName = "Loading";
                    break;

                case SceneID.Hub:
                    nextSceneName = "Game Hub";
                    break;

                case SceneID.MatchDay:
                    nextSceneName = "Match Day";
                    break;

				case SceneID.Stadium:
					nextSceneName = "Stadium";
					break;

				case SceneID.Unemployment:
					nextSceneName = "Unemployment";
					break;

				case SceneID.PostMatch:
					nextSceneName = "Post Match";
					break;

                default:
                    break;
            }
        }
        else
        {
            switch (s_nextScene)
            {
                case SceneID.Startup:
                    // Orientation is changed only when the screen is in neither landscape mode, so
                    // a device already in LandscapeRight stays there.
                    if (Screen.orientation != ScreenOrientation.LandscapeLeft
                        && Screen.orientation != ScreenOrientation.LandscapeRight)
                    {
                        Screen.orientation = ScreenOrientation.LandscapeLeft;
                    }

                    nextSceneName = "Startup";
                    break;

                case SceneID.UserCreation:
                    if (Screen.orientation != ScreenOrientation.LandscapeLeft
                        && Screen.orientation != ScreenOrientation.LandscapeRight)
                    {
                        Screen.orientation = ScreenOrientation.LandscapeLeft;
                    }

                    nextSceneName = "User Creation";
                    break;

                case SceneID.Loading:
                    if (Screen.orientation == ScreenOrientation.LandscapeLeft
                        || Screen.orientation == ScreenOrientation.LandscapeRight)
                    {
                        Screen.orientation = ScreenOrientation.Portrait;
                    }

                    nextSceneName = "Loading";
                    break;

                case SceneID.Hub:
                    if (Screen.orientation == ScreenOrientation.LandscapeLeft
                        || Screen.orientation == ScreenOrientation.LandscapeRight)
                    {
                        Screen.orientation = ScreenOrientation.Portrait;
                    }

                    nextSceneName = "Game Hub Port";
                    break;

                case SceneID.MatchDay:
                    if (Screen.orientation == ScreenOrientation.LandscapeLeft
                        || Screen.orientation == ScreenOrientation.LandscapeRight)
                    {
                        Screen.orientation = ScreenOrientation.Portrait;
                    }

                    nextSceneName = "Match Day Port";
                    break;

				case SceneID.Stadium:
					// Stadium uses the same scene name in both layouts and keeps whatever
					// orientation is current.
					nextSceneName = "Stadium";
					break;

				case SceneID.Unemployment:
					if (Screen.orientation == ScreenOrientation.LandscapeLeft
						|| Screen.orientation == ScreenOrientation.LandscapeRight)
					{
						Screen.orientation = ScreenOrientation.Portrait;
					}

					nextSceneName = "Unemployment Port";
					break;

				case SceneID.PostMatch:
					if (Screen.orientation == ScreenOrientation.LandscapeLeft
						|| Screen.orientation == ScreenOrientation.LandscapeRight)
					{
						Screen.orientation = ScreenOrientation.Portrait;
					}

					nextSceneName = "Post Match Port";
					break;

                default:
                    break;
            }
        }

        // loading scene indicator, so testers don't accidentally exit play mode and crash unity
        Debug.LogWarning("ASYNC LOAD STARTED - DO NOT EXIT PLAY MODE UNTIL SCENE LOADS... UNITY WILL CRASH");

        // load the next scene
		if (s_nextScene != SceneID.PostLogin) {
			// Yielding the AsyncOperation resumes the coroutine only once the load finishes; the
			// default single-scene mode replaces the current scene.
			AsyncOperation load = SceneManager.LoadSceneAsync (nextSceneName);
			yield return load;
		}
    }
}
