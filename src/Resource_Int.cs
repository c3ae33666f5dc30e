/// <summary>
/// An int remote-config value; text that is not a whole number, such as "1.5", makes Parse throw.
/// </summary>
public class Resource_Int : Resource<int>
{
    public Resource_Int(string name, int value) : base(name, value)
    {
    }
}
