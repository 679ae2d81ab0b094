using UnityEngine;

public class StopTyreSript : MonoBehaviour
{
	// Set to false when the level's time runs out, which stops the tyres turning.
	public static bool TryeAnimation;
	
	void Start ()
	{
		TryeAnimation = true;
	}
	
	void Update ()
	{
		GetComponent<Animator> ().enabled = TryeAnimation;
	}
}
