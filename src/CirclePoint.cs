/*
 * Lays objects out evenly on a circle. Awake places the _Truck transforms around _parent in the XY
 * plane at radius 20 and turns each about Z by its slot angle plus 180 degrees. The static helpers
 * give the position and Y angle of slot i out of five around the origin in the XZ plane, with the
 * radius scaled by screen width.
 */
using UnityEngine;

public class CirclePoint : MonoBehaviour
{
    public Transform _parent;
    public Transform[] _Truck;
    private Vector3 mfCenter;
    private float mfRadius = 20.0f;

    void Awake()
    {
        Debug.Log("sdfdsfadsfadfkakldhfjkl");
        mfCenter = _parent.position;
        float angle = 360.0f / _Truck.Length;
        for (int i = 0; i < _Truck.Length; i++)
        {
            // The half-step offset moves each slot off the zero angle: with four trucks the step
            // is 90 degrees, so the angles are 45, 135, 225 and 315.
            float mfAngle = angle * (i + 0.5f);
            float mfX = mfCenter.x + mfRadius * Mathf.Sin(mfAngle * Mathf.Deg2Rad);
            float mfY = mfCenter.y + mfRadius * Mathf.Cos(mfAngle * Mathf.Deg2Rad);
            _Truck[i].eulerAngles = new Vector3(0, 0, mfAngle + 180);
            _Truck[i].position = new Vector3(mfX, mfY, 0);
        }
    }

    public static Vector3 DefaultPosition(float pRadius, int i)
    {
        // The radius is scaled by Screen.width over 1024, so 14.5 becomes 29 on a 2048-pixel-wide
        // screen; each of the five slots is 72 degrees apart, and slot 3 sits at 72 × 3.5 = 252
        // degrees.
        pRadius *= (Screen.width / 1024f);
        float angle = 360.0f / 5.0f;
        float mfAngle = angle * (i + 0.5f);
        float mfX = pRadius * Mathf.Sin(mfAngle * Mathf.Deg2Rad);
        float mfY = pRadius * Mathf.Cos(mfAngle * Mathf.Deg2Rad);
        return new Vector3(mfX, 0, mfY);
    }

    public static float DefaultRotation(int i)
    {
        float angle = 360.0f / 5.0f;
        float mfAngle = angle * (i + 0.5f);
        return mfAngle;
    }
}
