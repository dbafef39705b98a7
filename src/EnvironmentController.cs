/*
 * Groups, as inspector-serialized data, background prefabs for the start, revive, easy, medium and
 * hard stages, and the matching path transforms, sized 15, 15 and 20 by default.
 */
using UnityEngine;

[System.Serializable]
public class EnvironmentBG
{
    public GameObject _startBG;
    public GameObject _reviveBG;
    public GameObject[] _easyLevelBG;
    public GameObject[] _mediumLevelBG;
    public GameObject[] _hardLevelBG;
}

[System.Serializable]
class EnvironmentContainer
{
    public Transform _startPathBG;
    public Transform _revivePathBG;
    public Transform[] _easyLevelPathBG = new Transform[15];
    public Transform[] _mediumLevelPathBG = new Transform[15];
    public Transform[] _hardLevelPathBG = new Transform[20];
}
