/*
 * A pickup zone on a child of the SpawThrower player that tracks tagged creatures in its trigger.
 * While Fire2 is held and the backpack is empty, it destroys the earliest listed creature and
 * marks the backpack full. It sets type 1 for a stationary creature and 2 for a walking one.
 */
using UnityEngine;
using System.Collections.Generic;

public class pickUpscript : MonoBehaviour {
    bool emptyatstart;
    List<Collider2D> FEN;
    // Use this for initialization
    void Start () {
        // Captured once, so a player that starts full never picks anything up, because
        // emptyatstart stays false.
        emptyatstart = transform.GetComponentInParent<SpawThrower>().empty;
        FEN = new List<Collider2D>();
	}
	
	// Update is called once per frame
	void Update () {
        if (FEN.Count > 0 && Input.GetAxis("Fire2") > 0 && transform.GetComponentInParent<SpawThrower>().empty && emptyatstart)
        {
            Destroy(FEN[0].gameObject);
            transform.GetComponentInParent<SpawThrower>().empty = false;
            if(FEN[0].GetComponent<PLAYER_ANIM_MOVE>().is_stationary == true)
            {
                transform.GetComponentInParent<SpawThrower>().type = 1;
            }
            if (FEN[0].GetComponent<PLAYER_ANIM_MOVE>().is_stationary != true)
            {
                transform.GetComponentInParent<SpawThrower>().type = 2;
            }

            FEN.RemoveAt(0);
        }
	}
    void OnTriggerEnter2D(Collider2D O)
    {
        if (O.tag == "player_like_object")
            FEN.Add(O);
    }
    void OnTriggerExit2D(Collider2D O)
    {
        if(O.tag == "player_like_object")
            FEN.Remove(O);
    }
    void OnTriggerStay2D(Collider2D other)
    {
    }
}
