/*
 * Applies an explosion force once at spawn to every rigidbody whose collider lies within radius,
 * then destroys its own object after DestroyTime seconds.
 */
using UnityEngine;

public class Explosionscript : MonoBehaviour
{
    public float radius;
    public float power;
    public float intensity;
    public float DestroyTime;
    void Start()
    {
		Vector3 explosionPos = transform.position;
		Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
		foreach (Collider hit in colliders) 
		{
			if (hit && hit.rigidbody)
			{
				hit.rigidbody.AddExplosionForce(power, explosionPos, radius, intensity);
			}
		}
		Destroy(gameObject,DestroyTime);
    }
}
