using UnityEngine;

/// <summary>
/// Contains methods used by VehicleParameter which are irrelevant to external interface. Separated to create less confusion.
/// </summary>
public class VehicleProtectedParameter : BaseParameter
{
    /// <summary>
    /// Filled by VehicleParameter.UpdateParameterInternal. The normalised values stay null until a
    /// valid configuration has been computed.
    /// </summary>
    protected LocomotionParameter m_locomotionParameter;
    protected LocomotionParameter m_normalizedLocomotionParameter;
    protected bool m_configurationValid;

    /// <summary>
    /// Flagging dirty forces the first computation of stats and validity, and also marks the
    /// vehicle as changed.
    /// </summary>
    public override void Initialize()
    {
        FlagAsDirty();
    }

    protected override void CheckCompatibility(int prevMain, int prevSub)
    {
        //nothing to do yet
    }
}
