/// <summary>
/// Stores state with Save and reads it back as an int with Load.
/// </summary>
public interface ISaveLoad
{
    void Save();
    int Load();
}
