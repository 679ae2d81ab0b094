/*
 * Handles particle hits from the weapon this object emits. Traffic cars lose health and show
 * damage effects, and an object tagged Player loses one health point per hit. Cars that fall into
 * the lowest band are stopped, counted and removed 0.25 s later by the Dest coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class Player : MonoBehaviour
{
	public List <GameObject> Explosions_Fire_And_Smoke;
	public static int TotalVehicleDestroyed;
	// Use this for initialization
	void Start ()
	{
		TotalVehicleDestroyed = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		
	}
	
	
	void OnParticleCollision (GameObject other)
	{
		if (other.gameObject.tag=="trafficCar")
		{
			// Hits do no damage to traffic when this object's root is tagged Enemy.
			if(transform.root.gameObject.tag != "Enemy")
			{
				// Each hit removes 20. A car at 100 goes to 80 and 60 (light smoke), then 40
				// (smoke placed higher), then 20, which wrecks it.
				other.GetComponent<trafficCar>().Health-=20f;
				if(other.GetComponent<trafficCar>().Health >=50 && other.GetComponent<trafficCar>().Health <=90)
				{
					GameObject setOneExp = Instantiate(Explosions_Fire_And_Smoke[0] , new Vector3(0.0f,0.0f,0.0f),Quaternion.identity);
					setOneExp.GetComponent<ParticleSystem>().Play();
					setOneExp.transform.parent=other.transform;
					setOneExp.gameObject.transform.localPosition=new Vector3(0,0.025f,0);
				}
				
				else if(other.GetComponent<trafficCar>().Health <50 && other.GetComponent<trafficCar>().Health >25)
				{
					GameObject setOneExp = Instantiate(Explosions_Fire_And_Smoke[0] , new Vector3(0.0f,0.0f,0.0f),Quaternion.identity);
					setOneExp.GetComponent<ParticleSystem>().Play();
					setOneExp.transform.parent=other.transform;
					setOneExp.gameObject.transform.localPosition=new Vector3(0,0.05f,0);
				}
				else if(other.GetComponent<trafficCar>().Health <=25 && other.GetComponent<trafficCar>().Health >=15)
				{
					// Disabling the collider stops further particle hits on this car during the
					// 0.25 s delay, so it is counted only once.
					other.GetComponent<BoxCollider>().enabled=false;
					other.GetComponent<trafficCar>().speed=0;
					
					GameObject setOneExp = Instantiate(Explosions_Fire_And_Smoke[2] , other.transform.localPosition,Quaternion.identity);
					setOneExp.GetComponent<ParticleSystem>().Play();
					playerBIKEControl.TotalDestryedcars ++;
					
					StartCoroutine(Dest (other));
					
				}
			}
		}
		if(other.tag == "Player")
		{
			// Player hits apply whatever the root's tag is.
			other.GetComponent<playerBIKEControl>().PlayerHealth--;
			print(other.GetComponent<playerBIKEControl>().PlayerHealth+"dchjkdvsjkbdvshjb");
			
		}
		
		
	}
	
	/// <summary>
	/// The explosion is spawned without a parent, so it stays when the car is destroyed here. Each
	/// finished wait adds one to TotalVehicleDestroyed.
	/// </summary>
	IEnumerator Dest(GameObject obj)
	{
		yield return new WaitForSeconds(0.25f);
		Destroy(obj.gameObject);
		TotalVehicleDestroyed ++;
	}
	
	
	
	
	/// <summary>
	/// Reports completion to GameDesign on the "Scripts" object and shows the end menu held by the
	/// "GameController" object.
	/// </summary>
	void MissionCompleted()
	{
		
		GameObject.Find("Scripts").GetComponent<GameDesign>().MissionComplete();
		GameObject.Find("GameController").GetComponent<GamePlayController>().gameEndMenu.SetActive(true);
		
	}
	
	
}
