/*
 * Turns the dust and optional smoke effects on only when the device reports at least four
 * processors, and off otherwise.
 */
using UnityEngine;

public class TraiHandler : MonoBehaviour {

	public GameObject Dust; 
	public GameObject Smoke; 
	
	// Use this for initialization
	void Start () {
		if(DataHadler.MachineProcessorCount >= 4)
		{
			Dust.SetActive(true);
			if(Smoke!=null){
				Smoke.SetActive(true);
			}
		}
		else
		{
			Dust.SetActive(false);
			if(Smoke!=null){
				Smoke.SetActive(false);
			}
		}
	}
}
