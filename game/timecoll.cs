/*
 * Counts down from 60 seconds and ends the game when the timer runs out. Collecting a TimeTank
 * resets the timer to 45 and spawns the next tank 2100 units ahead of the bike.
 */
using UnityEngine;
using UnityEngine.UI;

public class timecoll : MonoBehaviour
{
    public GameObject TimeTanker;
    public GameObject Bike;
    public Text showtiem;
    public float timer;
    public static bool timestart;
    public AudioSource timebell;
    // Use this for initialization
    void Start()
    {
        timestart = true;
        intstime();
        timer = 60;

    }

    // Update is called once per frame
    void Update()
    {
        if(timestart)
        {
            timer = timer - Time.deltaTime;
            
        }
        showtiem.text = timer.ToString("0.0");
        if (timer < 0 )
        {
            if(timestart)
            {
                timestart = false;
                // Clamping to zero keeps the display at 0.0 instead of a negative value.
                timer = 0;
                GameMenu.Gameover = true;
            }
           
        }
       
    }
    public void OnTriggerEnter(Collider col)
    {
        if (timestart &&col.gameObject.tag == "TimeTank")
        {
            // The timer is set, not added to, so any time left is replaced by 45.
            timer = 45f;
            intstime();
            timebell.Play();
            Destroy(col.gameObject);

        }
    }

    public void intstime()
    {
        Instantiate(TimeTanker, new Vector3(-27f, 103f, Bike.transform.position.z + 2100f), Quaternion.identity);
    }
}
