using UnityEngine;

public class tempBackAnim : MonoBehaviour {
    Animator anim;
    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
        // Reads the parent's thrower each frame so the backpack art follows carry state and
        // creature type.
        anim.SetBool("EMPTY", transform.GetComponentInParent<SpawThrower>().empty);
        anim.SetInteger("color", transform.GetComponentInParent<SpawThrower>().type);
	}
}
