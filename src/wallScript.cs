using UnityEngine;

public class wallScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "player_like_object")
        {
            // Turns creatures back at walls; zero input stays zero.
            other.transform.GetComponent<PLAYER_ANIM_MOVE>().input_rl *= -1;
        }
    }
}
