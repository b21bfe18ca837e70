/*
 * Button handlers that load a chosen scene, restart the level game_control saved in PlayerPrefs,
 * advance to the next build index, or quit.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class UIELEMENTS : MonoBehaviour {
    int nowagra;

	// Use this for initialization
	void Start () {

        nowagra = PlayerPrefs.GetInt("current_level") + 1;
        // Past the last scene it wraps to index 0, e.g. with 5 scenes, saved level 4 gives 5,
        // which becomes 0.
        if (nowagra >= SceneManager.sceneCountInBuildSettings)
        {
            nowagra = 0;
        }

    }
	
	// Update is called once per frame
	void Update () {
	}

    public void HOVER(int lv)
    {
        SceneManager.LoadScene(lv);
    }

    public void nextlv()
    {
        SceneManager.LoadScene(nowagra);
    }

    public void restart()
    {
        SceneManager.LoadScene(PlayerPrefs.GetInt("current_level"));
    }

    public void Exit()
    {
        Application.Quit();
    }
}
