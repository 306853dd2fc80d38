// defines all parameters a part can consist of the modularized vehicle

public class Part
{
    /// <summary>
    /// Row ID with "Row" removed. PartList lookups match on it.
    /// </summary>
    public string name;
    public string prefabName;

    public bool isDefault;

    public int price;

    public LocomotionParameter locomotionParameter;

    public Part() { }
}
