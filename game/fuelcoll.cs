using UnityEngine;

public class fuelcoll : MonoBehaviour
{
    public AudioSource fuelbell;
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
        if (col.gameObject.tag == "FuelTank")
        {
            // Adds 60 units. The total may pass 100 here; the next fuelgenerate Update clamps it.
            fuelgenerate.fuelrecord = fuelgenerate.fuelrecord + 60f;
            fuelbell.Play();
            Destroy(col.gameObject);

        }
    }
}
