/*
 * Scrolls two text meshes to the left in an endless ticker, shown only while the car on screen is
 * BluePet or HammerSlam. Each move covers 12.9 units plus the width-scaled offset over 10,
 * linearly, and its completion delegate starts the other method on the same object.
 * ScrollFromDummyPosition always restarts from the dummy text's initial local position, while
 * ScrollFromOwnPosition continues from wherever the object is.
 */
using UnityEngine;

public class TEXTMOVEMENT : MonoBehaviour
{
    public TextMesh _notificationText;
    public TextMesh _dummyText;
    float offset = 1;
    float mfgap = 2;
    private Vector3 DummyPos;
    private Vector3 startPos;
		
    void Start()
    {
        // Both are scaled by screen width over 1024, so on a 2048-pixel screen offset becomes 2
        // and each move covers 14.9 units.
        offset *= (Screen.width / 1024f);
        mfgap *= (Screen.width / 1024f);
        startPos = _notificationText.transform.localPosition;
        DummyPos = _dummyText.transform.localPosition;
        ScrollFromOwnPosition(_notificationText.gameObject, DummyPos);
        ScrollFromDummyPosition(_dummyText.gameObject, DummyPos);
    }
    void Update()
    {
        // Only the notification text's renderer is read, and both renderers are switched only when
        // that state has to change.
        if (InitialCarProperties.CarOnScreen == CarType.BluePet || InitialCarProperties.CarOnScreen == CarType.HammerSlam) 
        {
		 if (!_notificationText.transform.renderer.enabled)
            {
                _notificationText.transform.renderer.enabled = true;
                _dummyText.transform.renderer.enabled = true;
            }
		}else{
			if (_notificationText.transform.renderer.enabled)
            {
                _notificationText.transform.renderer.enabled = false;
                _dummyText.transform.renderer.enabled = false;
            }
		}
    }
    /// <summary>
    /// The end point is taken from the object's current position, so this move carries on from
    /// where the last one stopped.
    /// </summary>
    void ScrollFromOwnPosition(GameObject obj, Vector3 pos)
    {
		Animations.Move(
			obj,
			obj.transform.localPosition, 
			obj.transform.localPosition - new Vector3(12.9f+offset,0, 0),
			10,
			0, true, EaseEffect.linear, 0, false, false,
			delegate()
			{
				ScrollFromDummyPosition(obj, pos);
			});
    }
    /// <summary>
    /// The same pos is passed along through both callbacks, so every call of this method restarts
    /// from the dummy text's starting point.
    /// </summary>
    void ScrollFromDummyPosition(GameObject obj, Vector3 pos)
    {
        Animations.Move(
			obj,
			pos, 
			pos - new Vector3(12.9f+offset,0, 0),
			10,
			0, true, EaseEffect.linear, 0, false, false,
			delegate()
			{
				ScrollFromOwnPosition(obj, pos);
			});
    }
}
