/// <summary>
/// 整形字符串结构数据。
/// </summary>
public class IntStringData
{
    public int _Id;
    public string _Str;

    /// <summary>
    /// Pairs an int id with a string; an empty instance holds 0 and null.
    /// </summary>
    public IntStringData()
    { }
    public IntStringData(int id, string str)
    {
        _Id = id;
        _Str = str;
    }
}
