using UnityEngine;

/// <summary>
/// The plain screen button.
/// </summary>
public class NormalGUIButton : GUIButton
{
}
