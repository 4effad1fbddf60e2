using UnityEngine;
using UnityEngine.UI;

public class WallCrashHandler : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void OnCollisionEnter(Collision col1)
    {
       
        if(col1.gameObject.tag=="leftcol" || col1.gameObject.tag == "rightcol")
        {
            // A wall crash ends the game; the game-over panel freezes time two seconds later.
            GameMenu.Gameover = true;
            transform.localRotation = Quaternion.identity;
        }
    }
}
