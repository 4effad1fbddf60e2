using UnityEngine;
using UnityEngine.UI;

public class WallCrashHandler : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void OnCollisionEnter(Collision collision)
    {
       
        if(collision.gameObject.tag=="leftcol" || collision.gameObject.tag == "rightcol")
        {
            // A wall crash ends the game; the game-over panel freezes time two seconds later.
            GameMenu.Gameover = true;
            transform.localRotation = Quaternion.identity;
        }
    }
}
