/// <summary>
/// A string remote-config value; its text is kept and returned as given.
/// </summary>
public class Resource_String : Resource<string>
{
    public Resource_String(string name, string value) : base(name, value)
    {
    }
}
