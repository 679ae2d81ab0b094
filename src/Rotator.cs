/*
 * Controls a helicopter that faces the player and can be shot down with a missile. Update offers
 * the missile button while the player is 500 to 600 units short of the helicopter in z, and hides
 * it once the player passes. It also spins the rotor or, after a hit, the falling body. A missile
 * collision counts the kill once, lets gravity act and schedules dest, which deactivates the
 * helicopter 1 s later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Rotator : MonoBehaviour 
{
	
	private float rotSpeed;
	bool isHeliDead;
	private GameObject MissileUIButton;
	
	
	int heliDeadCount;
	
	bool isHit;
	// Use this for initialization
	void Start () 
	{
		isHit=false;
		// The missile button is found by its position in the hierarchy: the first child of
		// Canvas's first child.
		MissileUIButton = GameObject.Find ("Canvas").transform.GetChild (0).GetChild (0).gameObject;
		isHeliDead = false;
		heliDeadCount = 1;
		rotSpeed = 1f;
		
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		// With the helicopter at z = 1000, the button shows while the player is between 400 and
		// 500, unless a shot at it is already under way.
		if(GameObject.FindGameObjectWithTag("Player").transform.position.z >= this.transform.position.z-600)
		{
			if(GameObject.FindGameObjectWithTag("Player").transform.position.z <= this.transform.position.z-500 )
			{
				if(!MissileUIButton.activeSelf && playerBIKEControl.isFireAtheli == false)	
				{
					MissileUIButton.SetActive(true);
				}
			}
		}
		if(GameObject.FindGameObjectWithTag("Player").transform.position.z > this.transform.position.z )
		{
			playerBIKEControl.isFireAtheli = false;
			MissileUIButton.SetActive(false);
		}
		
		
		
		// Update schedules this again every frame once the player is more than 2 units past the
		// helicopter.
		if(GameObject.FindGameObjectWithTag("Player").transform.position.z>this.transform.position.z+2)
		{
			Invoke("dest",0.25f);
			
		}
		transform.GetChild(2).GetComponent<Transform>().LookAt(GameObject.FindGameObjectWithTag("Player").transform);
		transform.GetChild(3).GetComponent<Transform>().LookAt(GameObject.FindGameObjectWithTag("Player").transform);
		
		if(!isHeliDead)
		{
			transform.LookAt(GameObject.FindGameObjectWithTag("Player").transform);
			// Adds 50 degrees of local z rotation to child 0 each frame.
			transform.GetChild(0).localEulerAngles += new Vector3(transform.rotation.x,transform.rotation.y*rotSpeed,50);
		}
		else
		{
			transform.eulerAngles+=new Vector3(Mathf.Lerp(0, transform.position.x,Time.deltaTime*2),rotSpeed,0);
		}
		
	}
	
	
	void OnCollisionEnter(Collision obj)
	{
		if (obj.gameObject.tag=="missile") 
		{
			Handheld.Vibrate ();
			isHeliDead =true;
			playerBIKEControl.isFireAtheli = false;
			rotSpeed=20f;
			// isHit keeps several missile contacts from counting one helicopter more than once.
			if(!isHit)
			{
				playerBIKEControl.TotalDestryedhelies ++;
			}
			isHit=true;
			GetComponent<Rigidbody>().useGravity=true;
			Invoke("dest",0.25f);
			
			GameObject.Find("Canvas").transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
			Destroy(obj.gameObject);
			
		}
		
	}
	
	
	public void dest()
	{
		// Clears any other queued dest calls and restores normal time scale before the 1 s wait to
		// deactivation.
		CancelInvoke("dest");
		Time.timeScale = 1.0f;
		Invoke("MissileHit",1.0f);
	}
	
	void MissileHit()
	{
		
		gameObject.SetActive(false);
	}
	void MissionCompleted()
	{
		
		GameObject.Find("Scripts").GetComponent<GameDesign>().MissionComplete();
		GameObject.Find("GameController").GetComponent<GamePlayController>().gameEndMenu.SetActive(true);
	}
	
	
	
}
