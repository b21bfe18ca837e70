using UnityEngine;

/// <summary>
/// Holds shared settings that child platform scripts copy at Start.
/// </summary>
public class main_movingplatform : MonoBehaviour {

	public float velocity;
    public bool horizontal = true;
    public GameObject button;
	// Use this for initialization
	void Start () {
        
    }

    // Update is called once per frame
    void Update () {
	
	}
}
