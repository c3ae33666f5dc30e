/// <summary>
/// A float remote-config value, parsed with the invariant culture, so "0.5" reads alike everywhere.
/// </summary>
public class Resource_Float : Resource<float>
{
    public Resource_Float(string name, float value) : base(name, value)
    {
    }
}
