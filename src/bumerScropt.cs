using UnityEngine;

public class bumerScropt : MonoBehaviour {
    public float x;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Sets a moving platform's speed on contact, e.g. a negative x to turn it back.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "moving_platform")
        {
            other.transform.GetComponent<movingScript02>().x = x;
        }
    }
}
