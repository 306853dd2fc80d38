/*
 * Holds a fixed two-row table of numeric limits, CUSTOM_MAX and CUSTOM_MIN, built once and shared
 * through Instance. Lookups cast a rowIds value, or a name parsed into one, to an int and use it
 * as the index into Rows. The enum, the Rows.Add order and rowNames therefore have to agree.
 */
using UnityEngine;

namespace Google2u
{
	public sealed class Statistics : IGoogle2uDB
    {
        /// <summary>
        /// CUSTOM_MAX is index 0 and CUSTOM_MIN is index 1.
        /// </summary>
        public enum rowIds
        {CUSTOM_MAX,CUSTOM_MIN}

        /// <summary>
        /// Six values per row, each passed as a string, after the row id.
        /// </summary>
        private Statistics ()
        {
        //	ROW_ID		Speed		Accelerate		Brake		Handling		Grip		Weight
        //  CUSTOM_MAX		22		19		21		28		29		45
            Rows.Add(new StatisticsRow ( "CUSTOM_MAX" , "22.0" , "19.0" , "21.0" , "28.0" , "29.0" , "45.0"));
        //  CUSTOM_MIN		6		2		5		8		5		20
            Rows.Add(new StatisticsRow ( "CUSTOM_MIN" , "6.0" , "2.0" , "5.0" , "8.0" , "5.0" , "20.0"));
        }


        /// <summary>
        /// Because of the empty static constructor, the table is built on the first read of
        /// Instance and never again.
        /// </summary>
        private class NestedStatistics
        {
            static NestedStatistics() {}
            internal static readonly Statistics instance = new Statistics ();
        }
        public static Statistics Instance { get { return NestedStatistics.instance; } }

        //add access methods to access enum defined in designer
        public System.Collections.Generic.List<StatisticsRow> Rows = new System.Collections.Generic.List<StatisticsRow>();
        /// <summary>
        /// Kept in the rowIds order. The lookups below don't use it.
        /// </summary>
        public string[] rowNames = new string[] {"CUSTOM_MAX", "CUSTOM_MIN"};

        /// <summary>
        /// A name that is not an enum member, or null, is caught as an ArgumentException, logged,
        /// and gives null. "1" parses as a number and returns CUSTOM_MIN.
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
        /// <summary>
        /// Indexes Rows by the enum's int value and returns the row typed as StatisticsRow.
        /// </summary>
        public StatisticsRow GetRow(rowIds in_RowID)
        {
            StatisticsRow output = null;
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
        public StatisticsRow GetRow(string in_RowString)
        {
            StatisticsRow output = null;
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
