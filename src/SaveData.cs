/// <summary>
/// Holds four integer fields in a serializable class, so JsonUtility can write and read it.
/// </summary>
[System.Serializable]
public class SaveData
{
    public int x;
    public int y;
    public int color;
    public int item;
}
