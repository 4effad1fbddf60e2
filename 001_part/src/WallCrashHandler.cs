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
            // A zero time scale freezes physics and every deltaTime-based timer. Nothing here
            // restores it.
            Time.timeScale = 0;
            transform.localRotation = Quaternion.identity;
        }
    }
}
