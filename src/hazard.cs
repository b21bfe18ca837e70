using UnityEngine;
using UnityEngine.SceneManagement;

public class hazard : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Any trigger contact, whatever its tag, loads build index 2.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        SceneManager.LoadScene(2);
    }
}
