/*
 * Shows the background material for the current environment and fits the background camera and
 * this object to the screen, publishing itself through a static field so other code can switch the
 * background later.
 */
using UnityEngine;

public class BackGroundHandler : MonoBehaviour {

	public Environment CurrentSelectedEnvironment
	{
		get{return meSelectedEnvironment;}
		set{meSelectedEnvironment = value;}
	}

	public static BackGroundHandler _ScrBackGroundHandlerInstance;
	public Material[] _BGMaterials;
	public Camera _BGCamera;
	private Environment meSelectedEnvironment;
	
	// Use this for initialization
	void Start () {
		_BGCamera.orthographicSize = Screen.height /200f;
		transform.localScale = new Vector3(10.24f * Screen.width / 1024f, 7.68f * Screen.height / 768f);
		_ScrBackGroundHandlerInstance = this;
		meSelectedEnvironment = DataHadler.Environment;
		if(meSelectedEnvironment == Environment.None)
		{
			// Random.Range with int arguments excludes the upper bound, so this yields 1, 2 or 3,
			// and the choice is stored so later scenes reuse it.
			meSelectedEnvironment = (Environment) Random.Range(1,4);
			DataHadler.Environment = meSelectedEnvironment;
		}
		ChangeBackGround((int)meSelectedEnvironment);
	}
	
	public void ChangeBackGround(int pSelectedEnvironment)
	{
		// Environment values start at 1, so value 1 selects material 0.
		renderer.sharedMaterial = _BGMaterials[pSelectedEnvironment - 1];
	}
}
