using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class game_control : MonoBehaviour

{
    public int num_of_fens_in_scene = 1;


    public int num_of_rescued_fens; 

    public bool gameover;
    public GameObject exit;
    public float zoom;
    public int LevelTrans;
    // Use this for initialization
    void Start () {

        // Saved so menu scenes can restart or advance from the level that was last played.
        PlayerPrefs.SetInt("current_level", SceneManager.GetActiveScene().buildIndex);
        LevelTrans = 1;

    }
	
	// Update is called once per frame
	void Update () {

        // This runs one frame after the count matches; waitAndLoad() loads the next scene after its
        // wait.
        if(gameover == true)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<PLAYER_ANIM_MOVE>().is_controlled = false;
            GameObject.FindGameObjectWithTag("Player").GetComponent<PLAYER_ANIM_MOVE>().input_rl = 0;
            StartCoroutine(waitAndLoad());
        }
        if(num_of_rescued_fens == num_of_fens_in_scene)
        {
            gameover = true;
        }
        zoom = Mathf.Max(0, Input.GetAxis("Vertical"));
        // Vertical axis in 0..1 gives camera size 12..32; at 0.5 it is 22, and down keeps 12.
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().orthographicSize = 12 + zoom * 20;
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape and hazards both load build index 2.
            SceneManager.LoadScene(2);
        }
    }

    IEnumerator waitAndLoad()
    {
        yield return new WaitForSeconds(5);
        SceneManager.LoadScene(LevelTrans);
    }
}
