/// <summary>
/// The generated message ObjectKeyCount (object.proto), with a constructor from its two values.
/// </summary>
public sealed partial class ObjectKeyCount
{
    public ObjectKeyCount(string key, double count) : this()
    {
        Key = key;
        Count = count;
    }
}
