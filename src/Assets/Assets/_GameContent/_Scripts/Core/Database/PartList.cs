/*
 * Holds the parts of one type under a name and finds them by position, by name, or by the default
 * flag. Lookups by name return the first matching part. Depending on the method, a missing name
 * gives -1, throws, or is ignored.
 */
using System;
using System.Collections.Generic;

public class PartList
{
    public string Name { get; private set; }

	public int Count{ get { return m_parts.Count; } }

	private List<Part> m_parts;
    
    public PartList()
    {
        Name = "default";
        m_parts = new List<Part>();
    }
    public PartList(string name, int capacity)
    {
        Name = name;
        m_parts = new List<Part>(capacity);
    }
    public void Add(Part part)
    {
        m_parts.Add(part);
    }
    public Part GetByIndex(int index)
    {
        return m_parts[index];
    }
    /// <summary>
    /// Returns -1 when no part has this name.
    /// </summary>
    public int GetIndex(string name)
    {
        return m_parts.FindIndex(part => part.name == name);
    }
    /// <summary>
    /// Null or empty names pass silently. Any other unknown name throws the ArgumentException from
    /// GetPartByName.
    /// </summary>
    public void ValidatePart(string name)
    {
        if (!String.IsNullOrEmpty(name))
        {
            GetPartByName(name);
        }
    }
    public Part GetByName(string name)
    {
        return GetPartByName(name);
    }
    private Part GetPartByName(string name)
    {
            Part part = m_parts.Find(p => p.name == name);
            if (part == null)
            {
                throw new ArgumentException("No part with name \"" + name + "\" found in " + Name + "-PartList");
            }
            return part;
    }
    public Part GetDefault
    {
        get
        {
            // Returns the first part flagged default, or null when none is.
            return m_parts.Find(part => part.isDefault);
        }
    }
}
