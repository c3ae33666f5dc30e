/// <summary>
/// A bool remote-config value; its text must read True or False, as "1" throws.
/// </summary>
public class Resource_Bool : Resource<bool>
{
    public Resource_Bool(string name, bool value) : base(name, value)
    {
    }
}
