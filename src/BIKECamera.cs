using UnityEngine;
using System.Collections.Generic;

public class BIKECamera : MonoBehaviour
{
	public static BIKECamera Static;
	public List <GameObject> cameras;
	
	void Awake ()
	{
		Static = this;
	}
	
	/// <summary>
	/// Hides the camera that shows and shows the next one, wrapping round to the first.
	/// </summary>
	public void ChangeCamera ()
	{
		int shown = cameras.FindIndex (c => c.activeSelf);
		if (shown >= 0)
		{
			cameras [shown].SetActive (false);
		}
		cameras [(shown + 1) % cameras.Count].SetActive (true);
	}
}
