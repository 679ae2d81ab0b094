/*
 * While isNitrousOn is set, each Update sets the bike's speed multiplier to 2; this class never
 * sets it back to 1.
 */
using UnityEngine;

public class NitrousIndicator : MonoBehaviour
{
	public static NitrousIndicator Static;
	public bool isNitrousOn;
	
	void Awake ()
	{
		Static = this;
	}
	
	void Update ()
	{
		if (isNitrousOn)
		{
			playerBIKEControl.isDoubleSpeed = 2;
		}
	}
}
