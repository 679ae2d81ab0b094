/*
 * Moves its object forward each frame at speed units per second.
 */
using UnityEngine;

public class trafficCar : MonoBehaviour
{
	public float Health = 100;
	public float speed;
	
	void Update ()
	{
		transform.Translate (Vector3.forward * speed * Time.deltaTime);
	}
}
