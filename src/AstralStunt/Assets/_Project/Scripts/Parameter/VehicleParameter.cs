/*
 * Describes one vehicle as a part name for each part type. Any change marks it dirty and
 * recomputes the summed stats of all its parts. When every part is set, it also builds those stats
 * normalised against the database's minimum and maximum configurations. An empty part name marks
 * the configuration invalid.
 */
#pragma warning disable 0649

using UnityEngine;

//just a container for a collection of related parameters - or an compilation thereof
public class VehicleParameter : VehicleProtectedParameter
{
    //data
    private int slot;
    /// <summary>
    /// One entry per part type, indexed by type; an empty string means no part is set.
    /// </summary>
    StringParameterList m_parts = new StringParameterList();

    //general 
    public VehicleParameter()
    {
        // Leaves every part name empty and computes no stats until something calls FlagAsDirty,
        // e.g. Initialize.
        InitPartsList(false);
    }

    public VehicleParameter(int slot)
    {
        // Setting the slot through its setter runs FlagAsDirty, so default parts are summed right
        // away.
        InitPartsList(true);
        vehicleSlot = slot;
    }

    //access
    public int vehicleSlot
    {
        get { return slot; }
        set { slot = value; FlagAsDirty(); }
    }

    public void SetPart(int typeIndex, string name)
    {
        // Negative indices and those at or past the part count throw instead of growing the list.
        if (typeIndex >= m_parts.Count || typeIndex < 0)
        {
            throw new System.IndexOutOfRangeException("Index " + typeIndex + " is out of range while setting VehicleParameter part.");
        }

        m_parts[typeIndex] = name;
        FlagAsDirty();
    }

    public string GetPart(int typeIndex)
    {
        if (typeIndex >= m_parts.Count || typeIndex < 0)
        {
            throw new System.IndexOutOfRangeException("Index " + typeIndex + " is out of range while getting VehicleParameter part.");
        }
        return m_parts[typeIndex];
    }

    //INTERNAL STUFF
    private void InitPartsList(bool addDefaultParts)
    {
        for (int i = 0; i < Database.PartTypes.Count; ++i)
        {
            // Takes the default part of each type, or an empty name when no defaults are
            // requested.
            m_parts.Add(addDefaultParts ? Database.PartLists(i).GetDefault.name : string.Empty);
        }
    }

    /// <summary>
    /// Cumulated Vehicle Stats
    /// </summary>
    public LocomotionParameter LocomotionParam { get { return m_locomotionParameter; } }

    public LocomotionParameter NormalizedLocomotionParam { get { return m_normalizedLocomotionParameter; } }

    /// <summary>
    /// Player keeps only loaded vehicles whose configuration is valid.
    /// </summary>
    public bool ConfigurationValid { get { return m_configurationValid; } }

    protected override void UpdateParameterInternal()
    {
        // Created lazily, because constructors may run this before any stats exist.
        if (m_locomotionParameter == null)
        {
            m_locomotionParameter = new LocomotionParameter();
        }

        // Sums are rebuilt from zero on every change.
        m_locomotionParameter.ResetValues();
        m_configurationValid = true;

        for (int i = 0; i < Database.PartTypeCount; ++i)
        {
            string partName = GetPart(i);

            // Each part name is validated by its type's part list before the empty check.
            Database.PartLists(i).ValidatePart(partName);

            // An empty part marks the vehicle invalid and adds nothing for that type.
            if (string.IsNullOrEmpty(partName))
            {
                m_configurationValid = false;
                continue;
            }

            m_locomotionParameter.AddPartValues(Database.PartLists(i).GetByName(partName).locomotionParameter);
        }

        // For an invalid configuration the normalised stats are not recomputed and keep their
        // earlier value.
        if (!m_configurationValid)
        {
            return;
        }

        CalculateNormalizedParameter();

        m_configurationValid = true;
    }

    private void CalculateNormalizedParameter()
    {
        // Each stat becomes (sum minus minimum) divided by maximum. For example, a speed sum of 12
        // with minimum 4 and maximum 20 gives 0.4.
        m_normalizedLocomotionParameter = new LocomotionParameter(
                                          (m_locomotionParameter.speed - Database.MinimumConfiguration.speed) / (Database.MaximumConfiguration.speed),
                                          (m_locomotionParameter.acceleration - Database.MinimumConfiguration.acceleration) / (Database.MaximumConfiguration.acceleration),
                                          (m_locomotionParameter.braking - Database.MinimumConfiguration.braking) / (Database.MaximumConfiguration.braking),
                                          (m_locomotionParameter.handling - Database.MinimumConfiguration.handling) / (Database.MaximumConfiguration.handling),
                                          (m_locomotionParameter.grip - Database.MinimumConfiguration.grip) / (Database.MaximumConfiguration.grip),
                                          (m_locomotionParameter.weight - Database.MinimumConfiguration.weight) / (Database.MaximumConfiguration.weight)
                                          );
    }

    protected override void CheckCompatibility(int prevMain, int prevSub)
    {
        UnityEngine.Debug.Log("actual implementation...");
    }
}
