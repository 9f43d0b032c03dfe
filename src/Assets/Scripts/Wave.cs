[System.Serializable]
public class Wave
{
    public float time;          //seconds before this wave comes
    public float position;      //angle in degrees, below 0 or above 360 is random

    public int enemyA;
    public int enemyB;
    public int enemyC;
    public int enemyD;
    public int enemyE;
    public int enemyF;
    public int enemyG;
}
