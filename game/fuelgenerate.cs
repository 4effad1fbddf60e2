/*
 * Drives the fuel slider from the static fuelrecord, which other scripts also raise, and drains it
 * each frame while fuelcheck is set. Each time the bike passes the next 200-unit mark, it places a
 * tank 300 units ahead, cycling through four x positions. An empty gauge ends the game once.
 */
using UnityEngine;
using UnityEngine.UI;

public class fuelgenerate : MonoBehaviour
{
    public GameObject fueltank;
    public GameObject Bike;
    public Slider fuel;
    public int SpawnStage;
    public float cardistance;
    public static float fuelrecord;
    public static bool fuelcheck;


    // Use this for initialization
    void Start()
    {
        fuelcheck = true;
        SpawnStage = 1;
        cardistance = 211f;
        fuelrecord = 100;

    }

    // Update is called once per frame
    void Update()
    {
        if(fuelcheck)
        {
            // The drain is per frame, not per second: at 60 fps, 0.2 a frame empties a full gauge
            // of 100 in 500 frames, about 8.3 seconds.
            fuelrecord = fuelrecord - 0.2f;

        }
        if (fuelrecord > 100f )
        {
            fuelrecord = 99.9f;
        }
        fuel.value = fuelrecord;
        if (cardistance <= Bike.transform.position.z)
        {
            // For example, the first mark is 211, so when the bike reaches z 211 the next mark
            // becomes 411 and a tank appears near z 511.
            cardistance = cardistance + 200;
            if (SpawnStage == 1)
            {
                print("hjhhj");
                SpawnStage = 2;
                GameObject tank = Instantiate(fueltank, new Vector3(-32.63f, 100.5f, Bike.transform.position.z + 300f), Quaternion.identity);
                Destroy(tank, 45f);
            }
            else if(SpawnStage==2)
            {
                SpawnStage = 3;
                GameObject tank = Instantiate(fueltank, new Vector3(-23.46f, 100.5f, Bike.transform.position.z + 300f), Quaternion.identity);
                Destroy(tank, 45f);
            }
            else if(SpawnStage==3)
            {
                SpawnStage = 4;
                GameObject tank = Instantiate(fueltank, new Vector3(-29.48f, 100.5f, Bike.transform.position.z + 300f), Quaternion.identity);
                Destroy(tank, 45f);
            }
            else if(SpawnStage==4)
            {
                SpawnStage = 1;
                GameObject tank = Instantiate(fueltank, new Vector3(-26.54f, 100.5f, Bike.transform.position.z + 300f), Quaternion.identity);
                Destroy(tank, 45f);
            }
        }
        if (fuel.value <= 0f)
        {
            // Clearing the flag makes the game-over step run only once and stops further draining.
            if(fuelcheck)
            {
                fuelcheck = false;
                fuelrecord = 0;
                fuel.value = 0;
                GameMenu.Gameover = true;

            }
           
           
        }
    }
}
