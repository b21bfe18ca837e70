/*
 * A platform that moves by physics velocity every Update at the parent main_movingplatform's
 * speed. Players and creatures in its trigger on a horizontal platform get that speed as
 * velo_move, which is cleared when they leave.
 */
using UnityEngine;
using System.Collections.Generic;

public class movingplatformLR : MonoBehaviour {
    public bool horizontal;
    public float x;
    public GameObject butt;
    GameObject left;
    GameObject right;
    Rigidbody2D rg;
    List<GameObject> onthisstuff;
    // Use this for initialization
    void Start()
    {
        onthisstuff = new List<GameObject>();
        rg = transform.GetComponent<Rigidbody2D>();
        x = transform.GetComponentInParent<main_movingplatform>().velocity;
        horizontal = transform.GetComponentInParent<main_movingplatform>().horizontal;
        butt = transform.GetComponentInParent<main_movingplatform>().button;
    }

    // Update is called once per frame
    void Update()
    {
            if (horizontal)
            {
                // Only the axis of travel is overwritten; the other component keeps what physics
                // gave it, e.g. gravity on y.
                rg.velocity = new Vector2(x, rg.velocity.y);
            }
            else
            {
                rg.velocity = new Vector2(rg.velocity.x, x);
            }

    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Player" || other.tag == "player_like_object") {
            if (horizontal)
            {
                // Riders get x on each physics step they stay inside, with no stopped state that
                // zeroes it.
                other.transform.GetComponent<PLAYER_ANIM_MOVE>().velo_move = x;
            }
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player" || other.tag == "player_like_object")
        {
            if (horizontal)
            {
                other.transform.GetComponent<PLAYER_ANIM_MOVE>().velo_move = 0;
            }
        }
    }
}
