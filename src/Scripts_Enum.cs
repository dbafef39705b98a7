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

/// <summary>
/// The seven trucks in garage order (0 to 6); stored truck stats carry 2 x the index.
/// </summary>
public enum CarType {
    AirborneRazer,
    BluePet,
    BigRedBeast,
    HammerSlam,
    WhiteRhino,
    GreenNinja,
    FreeTruck
}

public enum Environment {
    None,
    City,
    Forest,
    Desert
}

public enum PrevScreen {
    None,
    MainMenu,
    Mission,
    ShopScreen,
    Revive,
    GameOver,
    GamePlay,
    Other,
    Stage
}

public enum DieCause {
    Damaged,
    UpSideDown
}

/// <summary>
/// Index into Missions.MissionName.
/// </summary>
public enum MissionsText {
    Mission1 = 0,
    Mission2,
    Mission3
}

/// <summary>
/// Mission status as stored by Missions.SetMissionStatus: 1 is running.
/// </summary>
public enum Status {
    None,
    Running,
    Completed
}

public enum ObjectAnimationState {
    EntryAnimation,
    Settled,
    ExitAnimation
}

public enum EaseEffect {
    linear,
    easeOutBack,
    easeOutQuad,
    easeInOutQuad,
    easeOutExpo,
    easeOutElastic,
    easeOutBounce
}
