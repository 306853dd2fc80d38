/// <summary>
/// A UI element whose text is looked up by a localization key.
/// </summary>
public interface ILocalizable
{
    void SetID(string locaKey);
}
