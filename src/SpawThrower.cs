/*
 * Lets the controlled player throw the creature it carries. When Fire1 is pressed while not empty,
 * it spawns the prefab chosen by type at Spawnpoint, launches it upward with the player's jump
 * strength and marks the carrier empty. Type 1 yields a stationary creature and type 2 a walking
 * one. The walking one keeps the player's horizontal direction. pickUpscript and exit set type and
 * empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpawThrower : MonoBehaviour {

    public bool empty = true;
    public float speed = 0.5f;
    Animator anim;
    public Rigidbody2D Spawnee1;
    public Rigidbody2D Spawnee2;
    public GameObject Spawnpoint;
    public int type;
    public float strength;
    Rigidbody2D rg;

    public float vx;
    Rigidbody2D YoungBlood;
    AudioSource[] As;
    void Start () {
        rg = GetComponent<Rigidbody2D>();
        // Read once at start, so later changes to jump_strength on PLAYER_ANIM_MOVE do not reach
        // thrown creatures.
        strength = transform.GetComponent<PLAYER_ANIM_MOVE>().jump_strength;
        As = transform.GetComponents<AudioSource>();
    }

    // Update is called once per frame
    void Update () {

        if (transform.GetComponent<PLAYER_ANIM_MOVE>().is_controlled == true)
        {
            if (Input.GetButtonDown("Fire1") && !empty && type == 1)
            {
                As[1].Play();
                Dunk(true);
            }
            if (Input.GetButtonDown("Fire1") && !empty && type == 2)
            {
                Dunk(false);
                As[1].Play();

            }
        }
    }
    void changeState(){
		empty = !empty;
	}

	void Dunk(bool stationary){
        if (type == 1)
        {
            YoungBlood = Instantiate(Spawnee1, Spawnpoint.transform.position, Spawnpoint.transform.rotation);
        }
        if (type == 2)
        {
            YoungBlood = Instantiate(Spawnee2, Spawnpoint.transform.position, Spawnpoint.transform.rotation);
        }

        // Keeps the spawned creature from colliding with the thrower's own collider.
        Physics2D.IgnoreCollision(YoungBlood.GetComponent<Collider2D>(), transform.GetComponent<Collider2D>());
        vx = rg.velocity.x;

        YoungBlood.AddRelativeForce(transform.up.normalized * strength, ForceMode2D.Impulse);
        YoungBlood.GetComponent<PLAYER_ANIM_MOVE>().is_stationary = stationary;
        // Direction follows the thrower's x velocity. Moving right gives input_rl = speed (0.5 by
        // default) and moving left gives -0.5. Standing still leaves the prefab's own value.
        if (vx > 0)
        {
            YoungBlood.GetComponent<PLAYER_ANIM_MOVE>().input_rl = speed;
        }
        else
        {
            if (vx < 0)
            {
                YoungBlood.GetComponent<PLAYER_ANIM_MOVE>().input_rl = -speed;

            }
        }
        changeState();
    }
}
