using System;
using UnityEngine;

#region Scripts_Build //build constants
#region private Enum
public enum eEXTERNAL_Build_Type {

		Free,
		Premium,
		Custom 
}
;

#endregion
#endregion

public enum eEXTERNAL_BackGround_FullAds {
    Activate = 0,
    Deactivate = 1,
}
;

/// <summary>
/// Explicit numbers keep each mode's integer value fixed even if members are reordered.
/// </summary>
public enum NotificationExecuteMode {
    Inexact = 0,
    Exact = 1,
    ExactAndAllowWhileIdle = 2
}
