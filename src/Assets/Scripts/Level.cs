/*
 * A level is an ordered, serializable list of its waves.
 */
using System.Collections.Generic;

[System.Serializable]
public class Level
{
    public List<Wave> waves = new List<Wave>();
}
