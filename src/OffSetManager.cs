using UnityEngine;

/// <summary>
/// Scrolls its renderer's texture while enabled (the magnet effect; ParticleManager.ActivateMagnet
/// turns it on and off).
/// </summary>
public class OffSetManager : MonoBehaviour {
	
	public float _Speed = 1f;// texture widths per second
	private Material mMaterial;
	private float mfOffset = 0f;
	
	void Start () {
		mMaterial = renderer.material;
	}
	
	void Update () {
		mfOffset = (mfOffset + _Speed * Time.deltaTime) % 1f;
		mMaterial.mainTextureOffset = new Vector2(mfOffset, 0f);
	}
}
