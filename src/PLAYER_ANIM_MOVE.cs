using UnityEngine;

/// <summary>
/// Shared by the player and the creatures; is_controlled picks input, and is_stationary marks the
/// idle hopping kind.
/// </summary>
public class PLAYER_ANIM_MOVE : MonoBehaviour {
	//animation vars---------------------
	//bools
	public bool is_controlled;
	bool iswalking, isducking, jumpup, jumpdown, jumppressed;
	//controlls
	public float input_rl;
	//object vars----------------------
	public bool is_stationary;
	Animator anim;
	Rigidbody2D rg;
	//Params
	public float speed;
	public float jump_strength;
	public float velo_move;

    //ground check---------------------
    const float k_GroundedRadius = 1.45f;
    [SerializeField] private LayerMask m_WhatIsGround;
    bool grounded;
    Transform m_GroundCheck;          // A position marking where to check if the player is grounded.
    GameObject[] player_like_objects;

    //для кваканья
    float j_interval;
    int j_iter;
    AudioSource[] As;
    // Use this for initialization

    void Start () {
        anim = GetComponent<Animator> ();
		rg = GetComponent<Rigidbody2D> ();
        m_GroundCheck = transform.Find("GroundCheck");
        jumpup = false; jumpdown = false;

        // Random hop delay in FixedUpdate steps, counted by j_iter.
        j_interval = Random.Range(10,100);
        if (player_like_objects == null)
        {
            player_like_objects = GameObject.FindGameObjectsWithTag("player_like_object");

        }
        foreach (GameObject o in player_like_objects)
        {
            // Creatures never collide with the player or with each other; only objects present at
            // Start are included.
            Physics2D.IgnoreCollision(o.GetComponent<Collider2D>(), transform.GetComponent<Collider2D>());
        }
        As = transform.GetComponents<AudioSource>();
    }
    // Update is called once per frame
    void Update () {
        // A press lasts one frame, which may have no physics step, so it is kept for FixedUpdate.
        if (Input.GetButtonDown("Jump"))
        {
            jumppressed = true;
        }
		UpdateAnim ();
	}
	void FixedUpdate () {
        Check_for_ground();
        if (is_controlled)
        {
            GetAxes();
        }
        MovePlayer();
	}

	void flip(int dir){
		Vector3 should_be_scaled = transform.localScale;
		should_be_scaled.x = dir;
		transform.localScale = should_be_scaled;
	}
	void jump(float multi){
		rg.AddRelativeForce(transform.up.normalized * jump_strength * multi, ForceMode2D.Impulse);
	}
	void jumpState(){

		if (rg.velocity.y > 0 && !grounded) {
			jumpup = true; jumpdown = false;
		} else if (rg.velocity.y < 0 && !grounded) {
            jumpup = false; jumpdown = true;
        }
		else{
			jumpup = false; jumpdown = false;
		}
	}

    void Check_for_ground()
    {
        grounded = false;
        // The player is grounded if a circlecast to the groundcheck position hits anything designated as ground
        Collider2D[] colliders = Physics2D.OverlapCircleAll(m_GroundCheck.position, k_GroundedRadius, m_WhatIsGround);
        for (int i = 0; i < colliders.Length; i++)
        {
            // Skips its own collider so the body does not count itself as ground.
            if (colliders[i].gameObject != gameObject)
            {
                grounded = true;
                if (is_stationary)
                {
                    // Grounded stationary creatures drop sideways motion, so a thrown one stops
                    // where it lands.
                    input_rl = 0;
                }
            }
               
        }
    }

    void GetAxes(){
		input_rl = Input.GetAxis ("Horizontal");
        // Sets jumpup only for the step after Jump is pressed; jumpState may overwrite it next Update.
        jumpup = jumppressed;
        jumppressed = false;
    }
	void MovePlayer(){
		if (input_rl != 0 && grounded) {
			iswalking = true;
		}
		else{
			iswalking = false;
		}

        //движение фена
        if (!is_controlled && grounded)
        {
            // Uncontrolled creatures walk at half speed on the ground. velo_move adds the
            // platform's speed so riders move along.
            rg.velocity = new Vector2(input_rl * speed / 2 + velo_move, rg.velocity.y);
        }
        else
        {
            rg.velocity = new Vector2(input_rl * speed + velo_move, rg.velocity.y);
        }
            
        //прыжок при нажатии клавиши

		if (jumpup && grounded){
			jump (1);
            As[0].Play();
        }

        //комод ПРЫГАТЬ

        if (!is_controlled && is_stationary && grounded && j_iter > j_interval)
        {
            jump(0.5f);
            j_iter = 0;
            j_interval = Random.Range(50, 100);
            // Range(-1, 2) gives -1, 0 or 1; 0 keeps facing.
            int reverse = Random.Range(-1, 2);
            if (reverse != 0)
            {
                flip(reverse);
            }
        }
        j_iter++;
    }
	void UpdateAnim () {
		jumpState ();
		anim.SetBool ("iswalking", iswalking);
		anim.SetBool ("jumpUP", jumpup);
		anim.SetBool ("jumpDOWN", jumpdown);
		// Zero input keeps the last facing.
		if (input_rl < 0) {
			flip (-1);
		}
		else if (input_rl > 0) {
			flip (1);
		}
	}
}
