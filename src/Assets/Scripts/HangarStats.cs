/// <summary>
/// Serializable record of one hangar's state, ship counts and upgrade levels.
/// </summary>
[System.Serializable]
public struct HangarStats
{
    public int hangarState;
    public int fighterAmount;
    public int bomberAmount;
    public int defenderAmount;
    public int hullLevel;
    public int damageLevel;
    public int rebuildLevel;
}
