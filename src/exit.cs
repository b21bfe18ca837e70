/*
 * A goal zone that keeps the rescued count on game_control. A creature entering adds one and stops
 * walking, and a creature leaving subtracts one. A player entering empty-handed adds one. A player
 * entering while carrying adds two, drops the carried creature here as a stationary copy and
 * empties the backpack. type is copied from the player's SpawThrower each frame so the dropped
 * prefab matches what was carried.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class exit : MonoBehaviour {
    public Rigidbody2D Spawnee1;
    public Rigidbody2D Spawnee2;
    Rigidbody2D YoungBlood;
    public int type;

    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
        type = GameObject.FindGameObjectWithTag("Player").GetComponent<SpawThrower>().type;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "player_like_object")
        {
            other.GetComponent<PLAYER_ANIM_MOVE>().input_rl = 0;
            GameObject.FindGameObjectWithTag("GameController").GetComponent<game_control>().num_of_rescued_fens++;
        }
        if (other.tag == "Player")
        {
            if (other.transform.GetComponent<SpawThrower>().empty)
            {
                GameObject.FindGameObjectWithTag("GameController").GetComponent<game_control>().num_of_rescued_fens++;
            }
            else
            {
                // Counts both the player and the creature it carries, e.g. num_of_rescued_fens 1
                // becomes 3.
                GameObject.FindGameObjectWithTag("GameController").GetComponent<game_control>().num_of_rescued_fens += 2;
                Dunk(true);
                other.transform.GetComponent<SpawThrower>().empty = true;
            }
            
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Only an empty player is subtracted on exit, and after a drop empty is true. Entering
        // full adds 2 and leaving subtracts 1, which leaves the dropped creature's 1 counted.
        if (other.tag == "Player" && other.transform.GetComponent<SpawThrower>().empty)
        {
            GameObject.FindGameObjectWithTag("GameController").GetComponent<game_control>().num_of_rescued_fens--;
        }
        if (other.tag == "player_like_object")
        {
            other.GetComponent<PLAYER_ANIM_MOVE>().input_rl = 0;
            GameObject.FindGameObjectWithTag("GameController").GetComponent<game_control>().num_of_rescued_fens--;
        }
    }
    void Dunk(bool stationary)
    {
        
        if (type == 1)
        {
            YoungBlood = Instantiate(Spawnee1, transform.position, transform.rotation);
        }
        if (type == 2)
        {
            YoungBlood = Instantiate(Spawnee2, transform.position, transform.rotation);
        }

        // The dropped creature ignores both the player and this zone's own collider.
        Physics2D.IgnoreCollision(YoungBlood.GetComponent<Collider2D>(), GameObject.FindGameObjectWithTag("Player").GetComponent<Collider2D>());
        Physics2D.IgnoreCollision(YoungBlood.GetComponent<Collider2D>(), transform.GetComponent<Collider2D>());
        YoungBlood.AddRelativeForce(transform.up.normalized * 0, ForceMode2D.Impulse);
        YoungBlood.GetComponent<PLAYER_ANIM_MOVE>().is_stationary = stationary;

    }
}
