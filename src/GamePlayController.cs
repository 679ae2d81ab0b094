using UnityEngine;

public class GamePlayController : MonoBehaviour
{
	// The coin target that a level's mission panel shows outside endless mode.
	public static int target = 100;
	public static int distanceTravelled;
	public static bool isGameEnded;
	public GameObject gameEndMenu;
	float startZ;
	
	void Start ()
	{
		isGameEnded = false;
		startZ = GameObject.FindGameObjectWithTag ("Player").transform.position.z;
	}
	
	void Update ()
	{
		distanceTravelled = (int)(GameObject.FindGameObjectWithTag ("Player").transform.position.z - startZ);
		isGameEnded = gameEndMenu.activeSelf;
	}
}
