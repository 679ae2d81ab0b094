/*
 * Each frame moves its object forward unless GameDesign.isBrakesOn is set. Start zeroes the shared
 * kill counters and the helicopter flag.
 */
using UnityEngine;

public class playerBIKEControl : MonoBehaviour
{
	public static int TotalDestryedcars;
	public static int TotalDestryedhelies;
	public static bool isFireAtheli;
	// The speed multiplier: 2 while nitrous is on.
	public static int isDoubleSpeed = 1;
	public float carSpeed;
	public int PlayerHealth;
	
	void Start ()
	{
		TotalDestryedcars = 0;
		TotalDestryedhelies = 0;
		isFireAtheli = false;
	}
	
	void Update ()
	{
		if (!GameDesign.isBrakesOn)
		{
			// With carSpeed 50, multiplier 2 and one 1/60 s frame, the bike moves about 1.67
			// units.
			transform.Translate (Vector3.forward * carSpeed * isDoubleSpeed * Time.deltaTime);
		}
	}
}
