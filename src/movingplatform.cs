/*
 * A button-driven platform that moves by editing its transform each frame rather than through
 * physics. It carries along every object in its trigger that is not tagged inmovable. Speed, axis
 * and button come from the parent main_movingplatform at start.
 */
using UnityEngine;
using System.Collections.Generic;

public class movingplatform : MonoBehaviour {
    public bool horizontal;
    public GameObject butt;
    public float x;
    List<GameObject> onthisstuff;
	// Use this for initialization
	void Start () {

        onthisstuff = new List<GameObject>();

        x = transform.GetComponentInParent<main_movingplatform>().velocity;
        horizontal = transform.GetComponentInParent<main_movingplatform>().horizontal;
        butt = transform.GetComponentInParent<main_movingplatform>().button;
    }
	
	// Update is called once per frame
	void Update () {

        if(butt.GetComponent<buttonScript>().state)
        {
            Operate();
        }
	}    

    void Operate()
    {
        if (horizontal)
        {
            // Here x is a per-frame offset, not a speed. At x = 0.1 the platform and its riders
            // shift 0.1 units each Update, so the distance covered depends on frame rate.
            this.transform.position = new Vector3(this.transform.position.x + x, this.transform.position.y, this.transform.position.z);
            foreach (GameObject g in onthisstuff)
            {
                g.transform.position = new Vector3(g.transform.position.x + x, g.transform.position.y, g.transform.position.z);
            }
        }
        else
        {
            this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + x, this.transform.position.z);
            foreach (GameObject g in onthisstuff)
            {
                g.transform.position = new Vector3(g.transform.position.x, g.transform.position.y + x, g.transform.position.z);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // The list gets one entry per entering collider, and List.Remove drops one matching entry
        // per exit.
        if (other.tag != "inmovable")
        {
            onthisstuff.Add(other.gameObject);
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag != "inmovable")
        {
            onthisstuff.Remove(other.gameObject);
        }
    }
}
