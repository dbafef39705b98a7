/*
 * Keeps a crate's box collider and component enabled only while a camera renders it; Start turns
 * both off until the crate first becomes visible.
 */
using UnityEngine;

public class CrateHandler : MonoBehaviour
{
	private Collider mBoxCollider;
	void Start ()
	{
		mBoxCollider = GetComponent<BoxCollider>();
		mBoxCollider.enabled = false;
		enabled= false;
	}
	void Update ()
	{
		
	}
	void OnBecameVisible()
	{
		mBoxCollider.enabled = true;
		enabled= true;
	}
	void OnBecameInvisible()
	{
		mBoxCollider.enabled = false;
		enabled= false;
	}
	
}
