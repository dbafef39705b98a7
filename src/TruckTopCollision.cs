/*
 * Any trigger contact before game over zeroes truck health, marks an upside-down death and
 * disables the gameplay buttons when that GUI exists.
 */
using UnityEngine;

public class TruckTopCollision : MonoBehaviour {
	
	void OnTriggerEnter()
	{
		if (!DataHadler.GameOver) 
		{			
			DataHadler.TruckHealth = 0f;
			DataHadler.TruckDamaged = true;
			DataHadler.DeathCause = DieCause.UpSideDown;
			if(GameSceneGUIHandler._ScrGameSceneGUIHanderInstance!=null){
				GameSceneGUIHandler._ScrGameSceneGUIHanderInstance.DisableAllBtn();
			}
		}
	}
	
}
