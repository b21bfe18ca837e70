/*
 * At start it spawns one Spawnee creature here, makes it ignore collisions with the tagged Player,
 * and sets its walk input to speed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class YBloodSpawner : MonoBehaviour {
    public Rigidbody2D Spawnee;
    public float speed;

    GameObject player;
    public bool is_stationary = true;
	// Use this for initialization
	void Start () {
        // A nonzero speed marks a walking creature, so any speed other than 0 overrides the
        // inspector's is_stationary to false.
        if (speed != 0){
            is_stationary = false;
        }
        player = GameObject.FindGameObjectWithTag("Player");

        Rigidbody2D Dunny = Instantiate(Spawnee, transform.position, transform.rotation);
        Physics2D.IgnoreCollision(player.transform.GetComponent<Collider2D>(), Dunny.GetComponent<Collider2D>());
        Dunny.GetComponent<PLAYER_ANIM_MOVE>().is_stationary = is_stationary;
        Dunny.GetComponent<PLAYER_ANIM_MOVE>().input_rl = speed;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
