/*
 * Ends the game by setting GameMenu.Gameover when an object tagged car1 enters its trigger, and
 * resets this object's local rotation to identity when it collides with a leftcol or rightcol
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class KillZone : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "car1")
        {
            GameMenu.Gameover = true;
        }
    }
    public void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag=="leftcol")
        {
            transform.localRotation = Quaternion.identity;
        }
         if(collision.gameObject.tag=="rightcol")
        {
            transform.localRotation = Quaternion.identity;
        }
    }
}
