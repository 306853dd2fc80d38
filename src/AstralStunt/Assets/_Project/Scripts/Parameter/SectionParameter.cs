using UnityEngine;

/// <summary>
/// Handles various access to parameter values of a section, including bestTime, hasBeenSeen, etc.
/// </summary>
public class SectionParameter : BaseParameter
{
    //data
    private float best;
    private bool nlck;

    // general
    public SectionParameter()
    {
    }
    public SectionParameter(bool applyDefaultValues)
    {
        if (applyDefaultValues)
        {
            unlocked = false;
            // 99999 stands for "no time yet", so any real time below it becomes the first best
            // time.
            bestTime = 99999f;
        }
    }

    //access
    public float bestTime
    {
        get { return best; }
        set { best = value;FlagAsDirty();}
    }
    public bool unlocked
    {
        get { return nlck; }
        set { nlck = value; FlagAsDirty(); }
    }

    public override void Initialize()
    {
        //no further activities here
    }

    /// <summary>
    /// Strictly faster only. An equal time is not stored and returns false.
    /// </summary>
    public bool AddNewBestTimeIfFaster(float time)
    {
        if (time < bestTime)
        {
            bestTime = time;
            FlagAsDirty();
            return true;
        }

        return false;
    }
    protected override void CheckCompatibility(int prevMain, int prevSub)
    {
        UnityEngine.Debug.LogWarning("SectionParameter: CheckCompatibility() not implemented");
    }
}
