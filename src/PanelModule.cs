/// <summary>
/// Holds one registry entry: the prefab name, a depth number, and the component type to attach.
/// </summary>
public class PanelModule
{
    public string _PanelName;
    public int _Depth;
    public System.Type _Component;

    public PanelModule(string _name, int _depth, System.Type component)
    {
        _PanelName = _name;
        _Depth = _depth;
        _Component = component;
    }
}
