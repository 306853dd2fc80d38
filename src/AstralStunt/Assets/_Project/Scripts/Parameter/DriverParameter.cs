/*
 * Driver data whose setters each mark the object dirty. The flag makes Player rebuild and save on
 * its next CreateOrUpdateInstance, and a Gender is stored as its int value.
 */
using UnityEngine;

public class DriverParameter : BaseParameter
{
    private int gndr;
    private string nm;
    private Color sC;
    private int fm;
    private int hp;

    //basics
    public DriverParameter()
    {
    }
    /// <summary>
    /// Defaults are applied through the setters, so a new default driver starts dirty. The
    /// parameterless constructor leaves every field at its default value.
    /// </summary>
    public DriverParameter(bool applyDefaultSettings)
    {
        if (applyDefaultSettings)
        {
            fame = 0;
            gender = Gender.Male;
            hitpoints = 1;
            name = "Anonymous Driver";
            skinColor = new Color(1f, 0.875f, 0.75f, 1f) ;
        }
    }

    //access

    public Gender gender
    {
        get { return (Gender)gndr;}
        set { gndr = (int)value; FlagAsDirty(); }
    }
    public string name
    {
        get {return nm;}
        set { nm = value; FlagAsDirty(); } 
    }
    public Color skinColor
    {
        get{ return sC;}
        set { sC = value; FlagAsDirty();}
    }
    public int fame
    {
        get {return fm;}
        set {fm = value; FlagAsDirty();}
    }

    public int hitpoints{
        get{ return hp; }
        set{ hp = value; FlagAsDirty();}
    }

    public override void Initialize()
    {
    }
    protected override void CheckCompatibility(int prevMain, int prevSub)
    {
        UnityEngine.Debug.LogWarning("DriverParameter: CheckCompatibility() not implemented");
    }
}
