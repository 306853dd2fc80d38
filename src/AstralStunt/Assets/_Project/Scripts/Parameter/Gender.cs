/// <summary>
/// Male is set to 0 explicitly, so Female takes 1.
/// </summary>
public enum Gender
{
    Male = 0,
    Female
}
