/// <summary>
/// An id with an amount: a task (_Id kind, _Num goal), a prize (_Id coins, _Num exp), an owned shop
/// item, or a grading range (_Id min, _Num max).
/// </summary>
public class ItemDataStruct
{
    public int _Id;
    public int _Num;

    public ItemDataStruct()
    {
    }

    // PlayerManager.SetShops passes a type; nothing reads it, so it is not kept.
    public ItemDataStruct(int id, int num, int type = 0)
    {
        _Id = id;
        _Num = num;
    }
}
