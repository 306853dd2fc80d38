/*
 * Holds a fixed table of four suspension rows, built in memory once and reached through the shared
 * Instance. Every lookup turns a rowIds value, or a name parsed into one, into an int and indexes
 * Rows with it. A new row must therefore be added in the same position in rowIds, in the
 * constructor's Rows.Add calls and in rowNames. A name that fails to parse is logged and gives
 * null.
 */
using UnityEngine;

namespace Google2u
{
	public sealed class Suspension : IGoogle2uDB
    {
        /// <summary>
        /// The order sets the indices: SU_RIGID is 0, SU_FORK 1, SU_FULL 2 and SU_DOWNHILL 3.
        /// </summary>
        public enum rowIds
        {SU_RIGID,SU_FORK,SU_FULL,SU_DOWNHILL}

        /// <summary>
        /// Each row's cells go in as strings. The comment above each call repeats that row's
        /// spreadsheet line.
        /// </summary>
        private Suspension ()
        {
        //	ROW_ID		Prefab		Available		Default		Speed		Accelerate		Brake		Handling		Grip		Weight
        //  SU_RIGID		susp_a		TRUE		TRUE		2		0		0		1		0		1
            Rows.Add(new SuspensionRow ( "SU_RIGID" , "susp_a" , "TRUE" , "TRUE" , "10" , "2.0" , "0.0" , "0.0" , "1.0" , "0.0" , "1.0"));
        //  SU_FORK		susp_b		TRUE		FALSE		1		0		0		4		3		4
            Rows.Add(new SuspensionRow ( "SU_FORK" , "susp_b" , "TRUE" , "FALSE" , "80" , "1.0" , "0.0" , "0.0" , "4.0" , "3.0" , "4.0"));
        //  SU_FULL		susp_c		TRUE		FALSE		0		0		1		8		6		8
            Rows.Add(new SuspensionRow ( "SU_FULL" , "susp_c" , "TRUE" , "FALSE" , "250" , "0.0" , "0.0" , "1.0" , "8.0" , "6.0" , "8.0"));
        //  SU_DOWNHILL		susp_d		FALSE		FALSE		0		0		2		10		8		11
            Rows.Add(new SuspensionRow ( "SU_DOWNHILL" , "susp_d" , "FALSE" , "FALSE" , "400" , "0.0" , "0.0" , "2.0" , "10.0" , "8.0" , "11.0"));
        }


        /// <summary>
        /// The empty static constructor stops beforefieldinit, so the instance and its rows are
        /// created lazily on the first read of Instance, once, under the runtime's thread-safe type
        /// initialization.
        /// </summary>
        private class NestedSuspension
        {
            static NestedSuspension() {}
            internal static readonly Suspension instance = new Suspension ();
        }
        public static Suspension Instance { get { return NestedSuspension.instance; } }

        //add access methods to access enum defined in designer
        public System.Collections.Generic.List<SuspensionRow> Rows = new System.Collections.Generic.List<SuspensionRow>();
        /// <summary>
        /// Names in rowIds order. Only callers read it; these lookups never do.
        /// </summary>
        public string[] rowNames = new string[] {"SU_RIGID", "SU_FORK", "SU_FULL", "SU_DOWNHILL"};

        /// <summary>
        /// Enum.Parse matches names case sensitively. A wrong name or null raises an
        /// ArgumentException that is logged and yields null. A numeric string like "3" parses too
        /// and returns SU_DOWNHILL.
        /// </summary>
        public IGoogle2uRow GetGenRow(string in_RowString)
        {
            IGoogle2uRow output = null;
            try
            {
                rowIds theRowID = (rowIds) System.Enum.Parse(typeof(rowIds), in_RowString);
                output = Rows[(int)theRowID];
            }
            catch(System.ArgumentException)
            {
                Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }
            return output;
        }
        /// <summary>
        /// Skips parsing: the enum's int value is the index into Rows.
        /// </summary>
        public IGoogle2uRow GetGenRow(rowIds in_RowID)
        {
            IGoogle2uRow output = null;
            try
            {
                output = Rows[(int)in_RowID];
            }
            catch(System.Collections.Generic.KeyNotFoundException ex)
            {
                Debug.LogError(in_RowID + " not found: " + ex.Message);
            }
            return output;
        }
        public SuspensionRow GetRow(rowIds in_RowID)
        {
            SuspensionRow output = null;
            try
            {
                output = Rows[(int)in_RowID];
            }
            catch(System.Collections.Generic.KeyNotFoundException ex)
            {
                Debug.LogError(in_RowID + " not found: " + ex.Message);
            }
            return output;
        }
        /// <summary>
        /// Same parsing and logging as GetGenRow(string), but returns the row typed as
        /// SuspensionRow.
        /// </summary>
        public SuspensionRow GetRow(string in_RowString)
        {
            SuspensionRow output = null;
            try
            {
                rowIds theRowID = (rowIds) System.Enum.Parse(typeof(rowIds), in_RowString);
                output = Rows[(int)theRowID];
            }
            catch(System.ArgumentException)
            {
                Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }
            return output;
        }
    }
}
