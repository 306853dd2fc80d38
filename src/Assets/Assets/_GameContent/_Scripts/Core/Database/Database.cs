/*
 * Loads vehicle part tables into named part lists, and reads the maximum and minimum locomotion
 * configurations, the first time any static member is used. Rows are read through reflection on
 * public fields whose names start with an underscore. Every loaded table adds its type name and
 * its list at the same position in two parallel lists. Lookups by name rely on that matching
 * order.
 */
using UnityEngine;

using System;
using System.Reflection;

using System.Collections.Generic;

public class Database
{
    [Obsolete("old explicit way...")]
    public static PartList Frames { get; set; }
    [Obsolete("old explicit way...")]
    public static PartList Wheels { get; set; }
    [Obsolete("old explicit way...")]
    public static PartList Gear { get; set; }
    [Obsolete("old explicit way...")]
    public static PartList Brakes { get; set; }

    private static Database s_instance;

    private LocomotionParameter m_maximumConfiguration;
    private LocomotionParameter m_minimumConfiguration;

    private List<PartList> m_partLists = new List<PartList>();
    private List<string> m_partTypes = new List<string>();

    public Database() { }
    /// <summary>
    /// Loads the data only when no instance exists, so LoadParts runs once per process.
    /// </summary>
    private static void Initialize()
    {
        if (s_instance == null)
        {
            s_instance = new Database();
            s_instance.LoadParts();
        }
    }
    private static Database Instance
    {
        get
        {
            Initialize();
            return s_instance;
        }
    }
    public static PartList PartLists(string type)
    {
        return Instance.TryGetPartList(type);
    }
    public static PartList PartLists(int index)
    {
        return Instance.TryGetPartList(index);
    }
    public static int PartTypeCount
    {
        get { return Instance.m_partLists.Count; }
    }
    public static List<string> PartTypes
    {
        get { return Instance.m_partTypes; }
    }
    public static LocomotionParameter MaximumConfiguration
    {
        get { return Instance.m_maximumConfiguration; }
    }
    public static LocomotionParameter MinimumConfiguration
    {
        get { return Instance.m_minimumConfiguration; }
    }
    private PartList TryGetPartList(int index)
    {
        try
        {
            return m_partLists[index];
        }
        catch
        {
            // A bad index, including a negative one, surfaces as IndexOutOfRangeException with the
            // index in the message.
            throw new IndexOutOfRangeException("Index '" + index + "' is not valid for getting a PartList from DB");
        }
    }
    private PartList TryGetPartList(string type)
    {
        try
        {
            // An unknown type gives -1 here, and m_partLists[-1] throws, which the catch turns
            // into an ArgumentException naming the type.
            int index = m_partTypes.IndexOf(type);
            return m_partLists[index];
        }
        catch
        {
            throw new ArgumentException("No part list with name '" + type + "' in DB");
        }
    }
    private void LoadParts()
    {
        // The load order sets the indices: Frame 0, Wheels 1, Brakes 2, Gear 3, Suspension 4.
        LoadPartList<Google2u.FrameRow>(Google2u.Frame.Instance.Rows);
        LoadPartList<Google2u.WheelsRow>(Google2u.Wheels.Instance.Rows);
        LoadPartList<Google2u.BrakesRow>(Google2u.Brakes.Instance.Rows);
        LoadPartList<Google2u.GearRow>(Google2u.Gear.Instance.Rows);
        LoadPartList<Google2u.SuspensionRow>(Google2u.Suspension.Instance.Rows);

        CalculateMinMaxConfiguration();
    }
    private void LoadPartList<T>(List<T> list)
    {
        // The list name is the row type name minus "Row", for example FrameRow gives "Frame".
        PartList partList = new PartList(typeof(T).Name.Replace("Row", string.Empty), list.Count);

        for (int i = 0; i < list.Count; i++)
        {
            T item = list[i];

            // Rows marked unavailable are skipped, but i still counts them, so GetID receives the
            // row's position in the full table.
            if (!GetValue<bool>("_Available", item))
			{
				continue;
			}

            Part part = new Part();
            part.name = GetID(item, i);
            part.isDefault = GetValue<bool>("_Default", item);
            part.prefabName = GetValue<string>("_Prefab", item);
            part.price = GetValue<int>("_Price", item);
            part.locomotionParameter = GetLocomotionParameter<T>(item);

            partList.Add(part);
        }
        Console.LogDebug("Loaded " + partList.Count + " parts in " + typeof(T).Name.Replace("Row", string.Empty) + " DB", ConsoleCategory.Database);
        // Both lists grow together here, so the two lists keep the same order.
        m_partTypes.Add(partList.Name);
        m_partLists.Add(partList);
    }
    private void CalculateMinMaxConfiguration()
    {
        // The two configurations come from the Statistics rows named CUSTOM_MAX and CUSTOM_MIN.
        m_maximumConfiguration = GetLocomotionParameter<Google2u.StatisticsRow>(Google2u.Statistics.Instance.GetRow("CUSTOM_MAX"));
        m_minimumConfiguration = GetLocomotionParameter<Google2u.StatisticsRow>(Google2u.Statistics.Instance.GetRow("CUSTOM_MIN"));
    }
    private LocomotionParameter GetLocomotionParameter<T>(T item)
    {
        return new LocomotionParameter(GetValue<float>("_Speed", item), GetValue<float>("_Accelerate", item), GetValue<float>("_Brake", item), GetValue<float>("_Handling", item), GetValue<float>("_Grip", item), GetValue<float>("_Weight", item));
    }
    private T GetValue<T>(string name, object target)
    {
        // GetField returns null for a missing field name, which makes this throw a
        // NullReferenceException. A field of another type throws an InvalidCastException.
        return (T)target.GetType().GetField(name).GetValue(target);
    }
    private string GetID(object target, int index)
    {
        string rowTypeName = target.GetType().FullName;
        // Cuts the trailing "Row" and names the nested rowIds type, for example
        // "Google2u.FrameRow" becomes "Google2u.Frame+rowIds".
        string fieldTypeName = rowTypeName.Remove(rowTypeName.Length - 3) + "+rowIds";
        Type fieldType = Type.GetType(fieldTypeName);
        FieldInfo[] fields = fieldType.GetFields(BindingFlags.Static | BindingFlags.Public);

        // Takes the public static field at the row's position and strips "Row" from its name to
        // form the part name.
        return fields[index].Name.Replace("Row", string.Empty);
    }
}
