/*
 * Coroutines that jitter the camera's roll around the rotation it has at call time, then restore
 * that rotation. ShakeCamera fades out by a settable decay each frame, while HeadStartShake keeps
 * a fixed intensity for as long as the car is grounded. Both write raw quaternion components and
 * keep the current y component.
 */
using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour
{

    Quaternion mOriginRotation;

    float mfshake_decay = 0.0045f;
    float mfshake_intensity = 0.12f;

    float mfMaxShakeDecay = 0.0045f;
    float mfMaxShakeIntensity = 0.12f;
    float mfMaxHieght = 10f;

    public static CameraShake _CameraShake = null;

    void Start()
    {
        _CameraShake = this;
    }

    public IEnumerator ShakeCamera()
    {
        Transform ShakingObject = transform;
        mOriginRotation = transform.rotation;
        float fshake_intensity = mfshake_intensity;

        // With the defaults 0.12 and 0.0045 the loop runs 27 frames, and the z jitter starts at
        // most ±0.036.
        while (fshake_intensity > 0f)
        {
			ShakingObject.rotation = new Quaternion(mOriginRotation.x, ShakingObject.rotation.y, mOriginRotation.z + Random.Range(-fshake_intensity, fshake_intensity) * 0.3f, mOriginRotation.w);
            fshake_intensity -= mfshake_decay;
            yield return null;
        }
        ShakingObject.rotation = mOriginRotation;
        yield return null;
    }

    public IEnumerator HeadStartShake(float shake_intensity)
	{
		CarController ins = CarController.Inctance;
        Transform ShakingObject = transform;
        mOriginRotation = transform.rotation;
        float fshake_intensity = shake_intensity;
        // Intensity is not reduced here, so for a positive value the loop ends only when the car
        // leaves the ground.
        while (fshake_intensity > 0f && ins.IsGrounded)
        {
			ShakingObject.rotation = new Quaternion(mOriginRotation.x, ShakingObject.rotation.y, mOriginRotation.z + Random.Range(-shake_intensity, shake_intensity) * 0.3f, mOriginRotation.w);
            yield return null;
        }
        ShakingObject.rotation = mOriginRotation;
        yield return null;
    }

	public float ShakeDecay
	{
        get{ return mfshake_decay; }
        set{ mfshake_decay = value; }
	}
	
	public float ShakeIntensity
	{
        get{ return mfshake_intensity; }
        set{ mfshake_intensity = value; }
	}

    public float MaxShakeIntensity
    {
        get { return mfMaxShakeIntensity; }
    }

    public float MaxShakeDecay
    {
        get { return mfMaxShakeDecay; }
    }

    public float MaxCarHeight
    {
        get { return mfMaxHieght; }
    }
}
