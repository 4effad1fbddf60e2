/*
 * Runs one endless-ride session from PlayerPrefs string flags. Start clears the "GameOver" and
 * "Pause" flags and the score. Each frame, Update reads those flags to pause on Escape and to
 * switch to the bike camera on game over. It also advances track counters every 762 units of bike
 * travel and spawns a random vehicle every 50 units. Collisions with objects tagged cube or
 * deathFish destroy those objects.
 */
using UnityEngine;

[System.Serializable]
public class repeatTrack1 : MonoBehaviour
{
	public GameObject Track;
	public GameObject Bike;
	public GameObject vic1;
	public GameObject vic2;
	public GameObject vic3;
	public GameObject vic4;
	public GameObject vic5;
	public GameObject vic6;
	public GameObject vic7;
	public GameObject vic8;
	public GameObject vic9;
	public GameObject vic10;
	public GameObject cube;
	[System.NonSerialized]
	public static int intD;
	public int z;
	public int carDistance;
	public int zAxies;
	public int trackFar;
	public GUISkin myGUISkin;
	public int trackMovedCurrent;
	public GameObject camBike;
	public GameObject child;
	public bool adbol;
	public Vector3 TellCamNextLocation;
	public virtual void Start() //BA AŞAĞIDAKİ KODLAR SADECE OYUNUN İLK AÇILINDA ÇALIŞACAK ASLA TEKRAR ÇALIŞMAYACAK.
	{
		adbol = false;
		// Flags are stored as the strings "true" and "false", and later reads compare against
		// those exact strings.
		PlayerPrefs.SetString("GameOver", "false");
		PlayerPrefs.SetString("Pause", "false");
		PlayerPrefs.Save();
		trackMovedCurrent = 0;
		// The first vehicle spawns once the bike has gone 50 units. For example, starting at z 0,
		// it spawns when z reaches 50.
		carDistance = (int)(Bike.transform.position.z + 50);
		z = (int)Bike.transform.position.z;
		zAxies = (int)Bike.transform.position.z;
		trackFar = 1470;
		// Score and Banner restart at zero on each scene start.
		PlayerPrefs.SetInt("Score", 0);
		PlayerPrefs.SetInt("Banner", 0);
		PlayerPrefs.Save();
	}
	public virtual void Update()
	{
		// Escape only sets Pause when neither flag is already "true", and nothing here clears it.
		if (PlayerPrefs.GetString("GameOver", "false") == "false" && PlayerPrefs.GetString("Pause", "false") == "false" && Input.GetKeyDown(KeyCode.Escape))
		{
			PlayerPrefs.SetString("Pause", "true");
			PlayerPrefs.Save();
		}
		if (PlayerPrefs.GetString("GameOver", "false") == "true")
		{
			// Runs every frame while game over, so camBike keeps following the bike, 5 units above
			// and 10 behind.
			child.SetActiveRecursively(false);
			camBike.SetActiveRecursively(true);
			camBike.transform.position = new Vector3(Bike.transform.position.x, Bike.transform.position.y + 5, Bike.transform.position.z - 10);
		}
		else
		{
			// While play continues, adbol is reset and the bike camera stays hidden.
			adbol = false;
			camBike.SetActiveRecursively(false);
		}
		//BURADAKİ IF ÖNE YOL KULLANILIYORSA VEYA SAĞ OLARAK YOL KULLANILIYORSA BURAYI 762 OLARAK ALIYORUZ.
		if (z + 762 <= Bike.transform.position.z)
		{
			// Rebasing z to the bike's truncated position means each step needs another 762 units.
			intD++;
			z = (int)Bike.transform.position.z;
			// A negative zAxies is made positive before adding. For example, -100 becomes 100,
			// then 1570 on the first pass.
			if (zAxies < 0)
			{
				zAxies *= -1;
				zAxies += trackFar;
			}
			else
			{
				zAxies += trackFar;
			}
			trackFar = 1270;
		}
		//RANDOM CARS
		if (carDistance <= Bike.transform.position.z)
		{
			// Moving the threshold 50 units past the bike gives at most one spawn per frame.
			carDistance = (int)(Bike.transform.position.z + 50);
			// The int upper bound is exclusive, so vehicle is 1 to 10, one per vehicle prefab.
			int vehicle = Random.Range(1, 11);
			if (vehicle == 1)
			{
				// Each vehicle spawns at its own x offset, 100 units up and 250 ahead of the bike,
				// and is destroyed after 25 seconds.
				Destroy(GameObject.Instantiate(vic1, new Vector3(-21.54f, 100, Bike.transform.position.z + 250), Quaternion.identity), 25);
			}
			else if (vehicle == 2)
			{
				Destroy(GameObject.Instantiate(vic2, new Vector3(-25, 100, Bike.transform.position.z + 250), Quaternion.identity), 25);
			}
			else if (vehicle == 3)
			{
				Destroy(GameObject.Instantiate(vic3, new Vector3(-28.01f, 100, Bike.transform.position.z + 250), Quaternion.identity), 25);
			}
			else if (vehicle == 4)
			{
				Destroy(GameObject.Instantiate(vic4, new Vector3(-30.91f, 100, Bike.transform.position.z + 250), Quaternion.identity), 25);
			}
			else if (vehicle == 5)
			{
				Destroy(GameObject.Instantiate(vic5, new Vector3(-34.14f, 100, Bike.transform.position.z + 250), Quaternion.identity), 25);
			}
			// This starts a second chain, but vehicle holds a single value, so at most one branch
			// runs.
			if (vehicle == 6)
			{
				Destroy(GameObject.Instantiate(vic6, new Vector3(-23.31f, 100, Bike.transform.position.z + 250), Quaternion.identity), 25);
			}
			else if (vehicle == 7)
			{
				Destroy(GameObject.Instantiate(vic7, new Vector3(-26.57f, 100, Bike.transform.position.z + 250), Quaternion.identity), 25);
			}
			else if (vehicle == 8)
			{
				Destroy(GameObject.Instantiate(vic8, new Vector3(-29.42f, 100, Bike.transform.position.z + 250), Quaternion.identity), 25);
			}
			else if (vehicle == 9)
			{
				Destroy(GameObject.Instantiate(vic9, new Vector3(-32.35f, 100, Bike.transform.position.z + 250), Quaternion.identity), 25);
			}
			else if (vehicle == 10)
			{
				Destroy(GameObject.Instantiate(vic10, new Vector3(-34.85f, 100, Bike.transform.position.z + 250), Quaternion.identity), 25);
			}
		}
	}
	public virtual void OnCollisionEnter(Collision theCollision)
	{
		// Only the other object is destroyed, and this object stays.
		if (theCollision.gameObject.tag == "cube" || theCollision.gameObject.tag == "deathFish")
		{
			Destroy(theCollision.gameObject);
		}
	}
}
