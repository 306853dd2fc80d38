/// <summary>
/// Two-valued setting: no is 0 and yes is 1.
/// </summary>
public enum Flag
{
    no = 0,
    yes = 1
}
