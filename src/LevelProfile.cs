/// <summary>
/// Serializable holder of four public int settings (initRow, numColor, initGridColumn,
/// initGridRow); each getter returns its field unchanged, unchecked.
/// </summary>
[System.Serializable]
public class LevelProfile
{
    public int initRow;
    public int numColor;
    public int initGridColumn;
    public int initGridRow;

    public int GetInitRow()
    {
        return initRow;
    }

    public int GetNumColor()
    {
        return numColor;
    }

    public int GetInitGridColumn()
    {
        return initGridColumn;
    }

    public int GetInitGridRow()
    {
        return initGridRow;
    }
}
