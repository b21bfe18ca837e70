/*
 * Each frame copies the empty flag to the animator; pressing Fire1 while not empty spawns a
 * Spawnee copy and marks the holder empty.
 */
using UnityEngine;

public class BackpackActions : MonoBehaviour {

	public bool empty = true;
    public float speed = 10f;
	Animator anim;
	public Rigidbody2D Spawnee;
    
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		anim.SetBool ("EMPTY", empty);
		if (Input.GetButtonDown ("Fire1") && !empty) {
			Dunk ();
		}
	}
	void changeState(){
		empty = !empty;
	}

	void Dunk(){
		Rigidbody2D YoungBlood;
		YoungBlood = Instantiate (Spawnee, transform.position, transform.rotation);
        // Dividing localScale by 3 makes the copy a third of the prefab's size, e.g. 3,3,1 becomes
        // 1,1,0.33.
        YoungBlood.transform.localScale /= 3;
		YoungBlood.velocity = transform.forward * speed;
		changeState();
	}
}
