/*
 * A switch whose state goes to its animator every frame and is read by the moving platforms.
 * Players and tagged creatures drive it according to type. Type 1 toggles once and then turns into
 * 0, which ignores later contacts. Type 2 toggles on every entry, and type 3 stays on only while
 * something is inside.
 */
using UnityEngine;

public class buttonScript : MonoBehaviour {
    public bool state;
    public int type = 1;
    // Use this for initialization
    void Start () {
        if (type == 1)
        {

            // Type 1 starts off whatever the inspector says; other types keep their set state.
            state = false;
        }
    }

    // Update is called once per frame
    void Update () {
        transform.GetComponent<Animator>().SetBool("state", state);

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" || other.tag == "player_like_object")
        {
            if (type == 1)
            {
                state = !state;
                audioplay();
                // Setting type to 0 also makes the type == 2 check below fail, so a one-shot press
                // toggles only once.
                type = 0;
            }
            if (type == 2)
            {
                state = !state;
                audioplay();
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player" || other.tag == "player_like_object")
        {
            if (type == 3)
            {
                state = false;
                audioplay();
            }

        }
    }
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Player" || other.tag == "player_like_object")
        {
            if (type == 3 && !state)
            {
                // Runs every physics step while occupied; only the step that turns it on plays.
                state = true;
                audioplay();
            }
        }
    }
    void audioplay()
    {
        transform.GetComponent<AudioSource>().Play();
    }
}
