/*
 * Keeps the GameObject it is attached to alive across scene loads.
 */
using UnityEngine;

public class DoNotDistroyOnLoad : MonoBehaviour
{
	
	void Awake ()
	{
		DontDestroyOnLoad(gameObject);
	}
	
}
