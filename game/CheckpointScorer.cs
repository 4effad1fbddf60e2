/*
 * Scores a car-tagged object entering this trigger: when GameMenu.checkpoints is set it adds 5 to
 * the saved Score and TotalScore, shows the points object with a bell, and hides it a second
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheckpointScorer : MonoBehaviour
{   public GameObject points;
    public AudioSource pointbell;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "car")
        {
            if (GameMenu.checkpoints)
            {
                PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) + 5);
                PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("TotalScore", 0) + 5);
                pointsinst();

            }
            // This runs whether or not checkpoints are enabled, so every car that reaches the
            // trigger is removed.
            Destroy(col.gameObject);

        }
    }
    public void pointsinst()
    {
        points.SetActive(true);
        pointbell.Play();
        StartCoroutine(pointoff());

    }
    public IEnumerator pointoff()
    {
        yield return new WaitForSeconds(1);
        print("xmhja");
        points.SetActive(false);
    }
}
