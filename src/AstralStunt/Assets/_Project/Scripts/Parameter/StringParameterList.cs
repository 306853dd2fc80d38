/*
 * Stores a list of strings as one space-separated string and reads it back. Entries must not
 * contain spaces to survive the round trip.
 */
using System.Collections.Generic;

public class StringParameterList : List<string>
{
    public StringParameterList()
    {
    }
    public StringParameterList(string valuesSeparatedBySpace)
    {
        // Splits on spaces and drops empty entries. For example, "a  b " yields [a, b].
        var nameArray = valuesSeparatedBySpace.Split(new char[1] { ' '}, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < nameArray.Length; i++)
        {
            Add(nameArray[i]);
        }
    }

    public override string ToString()
    {
        string ret = string.Empty;
        for (int i = 0; i < Count;i++)
        {
            // Each entry is followed by a space, so [a, b] gives "a b ". Parsing drops the
            // trailing empty entry again.
            ret += this[i] + ' ';
        }

        return ret;
    }
}
