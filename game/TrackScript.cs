/*
 * Moves this track piece 2552.5 units forward along z once the bike passes 176.7549 units beyond
 * it.
 */
using UnityEngine;

[System.Serializable]
public class TrackScript : MonoBehaviour
{
	public Transform bike;
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
		if (transform.position.z + 176.7549f < bike.position.z)
		{
			Vector3 v = transform.position;
			v.z += 2552.5f;
			transform.position = v;
		}
	}
}
