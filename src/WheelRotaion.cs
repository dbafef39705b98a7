/*
 * Spins an object at a random rate, only while a camera can see it.
 */
using UnityEngine;

public class WheelRotaion : MonoBehaviour
{

    Vector3 mRotationVector = new Vector3(0, 0, 0);
    float mfSpeed;
    // Use this for initialization
    void Start()
    {
        // The rate is 0.2 to 0.8 degrees per frame, not per second, around z for tag WheelType1
        // and around y otherwise.
        mfSpeed = Random.Range(0.2f, 0.8f);
        if (transform.CompareTag("WheelType1"))
        {
            mRotationVector = Vector3.forward * mfSpeed;
        }
        else
        {
            mRotationVector = Vector3.up * mfSpeed;
        }
        // Update stays off until the renderer becomes visible; the visibility callbacks then turn
        // it on and off.
        enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(mRotationVector);
    }

    void OnBecameVisible()
    {
        enabled = true;
    }

    void OnBecameInvisible()
    {
        enabled = false;
    }
}
