/*
 * Flies a missile forward at 312.5 units per second (250 × 1.25). After a 0.5 s delay set in
 * Start, it starts turning toward Target. It is destroyed once the target's z is no more than 5
 * units past the player, or 0.5 s after Target becomes null.
 */
using UnityEngine;
using UnityEngine.UI;

public class Missile : MonoBehaviour 
{

	private float speed;
	public Transform Target;
	Transform Player;
	bool isLooking;
	
	// Use this for initialization
	void Start () 
	{
		isLooking=false;
		speed = 250f;
		
		this.Player = GameObject.FindGameObjectWithTag ("Player").transform;
		
		Invoke("MissilLookAt",0.5f);
	}
	
	
	
	// Update is called once per frame
	void Update ()
	{
		if (Target != null)
		{
			if(Target.transform.position.z<=Player.transform.position.z+5)
			{
				Invoke("dest2",1.0f);
				Destroy (this.gameObject);
			}
			if(isLooking)
			{
				Quaternion _lookRotation = Quaternion.LookRotation((Target.transform.position - transform.position));
				// Slerp with a factor of deltaTime * 2 closes a fraction of the remaining angle
				// each frame, so the turn eases in.
				transform.rotation = Quaternion.Slerp(transform.rotation ,  _lookRotation, Time.deltaTime * 2);
			}
			transform.Translate (Vector3.forward * speed * 1.25f * Time.deltaTime);
		}
		if (Target == null)
		{
			print("robin");
			Invoke ("dest", 0.5f);
			transform.Translate (Vector3.forward * speed * 1.25f * Time.deltaTime);
		}
		
	}
	
	void MissilLookAt()
	{
		isLooking=true;
	}
	
	void dest()
	{
		Destroy (this.gameObject);
	}
	
	
}
