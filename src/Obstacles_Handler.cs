/*
 * Records where each direct child starts on Start, and Reset_Obstacles puts them back. Children
 * with a rigidbody also keep their rotation. Two coroutines run side by side, each restoring one
 * child per frame, so a full reset spans several frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Obstacles_Handler : MonoBehaviour
{
    List<Transform> mRigidBody = new List<Transform> ();
    List<Transform> mCollider = new List<Transform> ();

    /// <summary>
    /// Index i in these lists pairs with index i in mRigidBody or mCollider.
    /// </summary>
    List<Vector3> mPosition = new List<Vector3> ();
    List<Vector3> mRotation = new List<Vector3> ();
    List<Vector3> mColliderPosition = new List<Vector3> ();

    void Start ()
    {
        GetInitialProperty ();
    }

    void GetInitialProperty ()
    {
        // Only immediate children are visited; deeper descendants are never recorded or reset.
        foreach (Transform child in transform)
        {
            if (child.rigidbody)
            {
                mRigidBody.Add (child);
                mPosition.Add (child.localPosition);
                mRotation.Add (child.eulerAngles);
            } else
            {
                mCollider.Add (child);
                mColliderPosition.Add (child.localPosition);
            }
        }
    }

    IEnumerator ResetColliders ()
    {
        for (int i = 0; i < mCollider.Count; i++)
        {
            mCollider [i].gameObject.layer = 12;

            mCollider [i].localPosition = mColliderPosition [i];
            yield return null;
        }
    }

    IEnumerator ResetRigidBodies ()
    {
        for (int i = 0; i < mRigidBody.Count; i++)
        {
            // Made kinematic before being moved, so physics no longer drives the body once it is
            // put back.
            mRigidBody [i].rigidbody.isKinematic = true;
            mRigidBody [i].localPosition = mPosition [i];
            mRigidBody [i].eulerAngles = mRotation [i];
            yield return null;
        }
    }

    public void Reset_Obstacles ()
    {
        StartCoroutine (ResetColliders ());
        StartCoroutine (ResetRigidBodies ());
    }
}
