/*
 * A platform segment driven by physics velocity while its linked button's state is true, and held
 * at zero velocity while it is false. Speed, axis and button are read once from the parent
 * main_movingplatform at start. On a horizontal platform, players and creatures in its trigger get
 * its speed through velo_move, which PLAYER_ANIM_MOVE adds to their walking velocity.
 */
using UnityEngine;
using System.Collections.Generic;

public class movingScript02 : MonoBehaviour {
    public bool horizontal;
    public GameObject butt;
    public float x;
    Rigidbody2D rg;
    List<GameObject> onthisstuff;

    // Use this for initialization
    void Start () {

        onthisstuff = new List<GameObject>();
        rg = transform.GetComponent<Rigidbody2D>();
        // GetComponentInParent also searches this object, so the settings may sit on it or on any
        // ancestor.
        x = transform.GetComponentInParent<main_movingplatform>().velocity;
        horizontal = transform.GetComponentInParent<main_movingplatform>().horizontal;
        butt = transform.GetComponentInParent<main_movingplatform>().button;
    }
	
	// Update is called once per frame
	void Update () {
        if (butt.GetComponent<buttonScript>().state == true)
        {
            if (horizontal)
            {
                rg.velocity = new Vector2(x, rg.velocity.y);
            }
            else
            {
                // On a vertical platform x becomes the y velocity while the x velocity is kept.
                rg.velocity = new Vector2(rg.velocity.x, x);

            }
        }
        if (butt.GetComponent<buttonScript>().state == false)
        {
            rg.velocity = new Vector2(0, 0);

        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Player" || other.tag == "player_like_object") {
            if (horizontal)
            {
                // Riders take the platform's speed through velo_move, but only on horizontal
                // platforms, and none while it is stopped.
                other.transform.GetComponent<PLAYER_ANIM_MOVE>().velo_move = butt.GetComponent<buttonScript>().state ? x : 0;
            }
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player" || other.tag == "player_like_object")
        {
            if (horizontal)
            {
                // Leaving clears velo_move so riders stop drifting with the platform.
                other.transform.GetComponent<PLAYER_ANIM_MOVE>().velo_move = 0;
            }
        }
    }
}
