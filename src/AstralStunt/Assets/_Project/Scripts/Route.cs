#pragma warning disable 0649
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Collection of stunt maps (section), played in the specfiied order. 
/// Every route may have, and resp. must have a preview-prefab in the same directory on resources.
/// </summary>
[CreateAssetMenu(fileName = "newRoute", menuName = "Pelnevia Industries/Route", order = 62)]
public class Route : ScriptableObject
{
    [SerializeField]
    private List<string> m_sceneNames;

    /// <summary>
    /// Sections run from 0 to sectionCount - 1 in list order.
    /// </summary>
    public int sectionCount { get { return m_sceneNames.Count; } }

    /// <summary>
    /// Throws for any index out of range, including the -1 RouteManager holds before a section is
    /// selected.
    /// </summary>
    public string GetSectionSceneName(int index)
    {
        if (index < 0) { throw new System.IndexOutOfRangeException("Invalid section index (< 0), cannot get section name"); }
        if (index >= m_sceneNames.Count) { throw new System.IndexOutOfRangeException("Invalid section index (> count), cannot get section name."); }
        return m_sceneNames[index];
    }
}
