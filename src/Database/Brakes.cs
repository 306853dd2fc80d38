/*
 * Holds a fixed table of four brake rows, built in memory once and shared through Instance. A row
 * is found by a rowIds value or by its name. Either way the enum value is cast to an int and used
 * as the index into Rows, so the enum, the order of the Rows.Add calls and rowNames must stay in
 * the same order.
 */
using UnityEngine;

namespace Google2u
{
	public sealed class Brakes : IGoogle2uDB
    {
        /// <summary>
        /// Each value's position is its row's index in Rows: BR_COASTER is 0 and BR_HYDRAULIC is 3.
        /// </summary>
        public enum rowIds
        {BR_COASTER,BR_RIM,BR_DISC,BR_HYDRAULIC}

        /// <summary>
        /// Every cell is passed as a string. The comment line above each call mirrors that row's
        /// spreadsheet line.
        /// </summary>
        private Brakes ()
        {
        //	ROW_ID		Prefab		Available		Default		Speed		Accelerate		Brake		Handling		Grip		Weight
        //  BR_COASTER		brakes_a		TRUE		TRUE		0		0		4		0		0		1
            Rows.Add(new BrakesRow ( "BR_COASTER" , "brakes_a" , "TRUE" , "TRUE" , "10" , "0.0" , "0.0" , "4.0" , "0.0" , "0.0" , "1.0"));
        //  BR_RIM		brakes_b		TRUE		FALSE		0		0		8		1		0		2
            Rows.Add(new BrakesRow ( "BR_RIM" , "brakes_b" , "TRUE" , "FALSE" , "40" , "0.0" , "0.0" , "8.0" , "1.0" , "0.0" , "2.0"));
        //  BR_DISC		brakes_c		TRUE		FALSE		0		0		14		2		0		3
            Rows.Add(new BrakesRow ( "BR_DISC" , "brakes_c" , "TRUE" , "FALSE" , "150" , "0.0" , "0.0" , "14.0" , "2.0" , "0.0" , "3.0"));
        //  BR_HYDRAULIC		brakes_d		FALSE		FALSE		0		0		18		3		0		3
            Rows.Add(new BrakesRow ( "BR_HYDRAULIC" , "brakes_d" , "FALSE" , "FALSE" , "300" , "0.0" , "0.0" , "18.0" , "3.0" , "0.0" , "3.0"));
        }


        /// <summary>
        /// The empty static constructor keeps the type from being marked beforefieldinit. The table
        /// is then built the first time Instance is read, and only once, under the runtime's
        /// thread-safe type initialization.
        /// </summary>
        private class NestedBrakes
        {
            static NestedBrakes() {}
            internal static readonly Brakes instance = new Brakes ();
        }
        public static Brakes Instance { get { return NestedBrakes.instance; } }

        //add access methods to access enum defined in designer
        public System.Collections.Generic.List<BrakesRow> Rows = new System.Collections.Generic.List<BrakesRow>();
        /// <summary>
        /// The same names in the same order as rowIds. None of the lookups below read it.
        /// </summary>
        public string[] rowNames = new string[] {"BR_COASTER", "BR_RIM", "BR_DISC", "BR_HYDRAULIC"};

        /// <summary>
        /// Enum.Parse is case sensitive. An unknown name or null throws an ArgumentException, which
        /// is logged and turns into a null result. A numeric string such as "2" also parses and
        /// picks the row at that index.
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
        /// The int cast of the enum indexes Rows directly, with no parsing step.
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
        /// <summary>
        /// Returns the same row object as GetGenRow, typed as BrakesRow.
        /// </summary>
        public BrakesRow GetRow(rowIds in_RowID)
        {
            BrakesRow output = null;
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
        public BrakesRow GetRow(string in_RowString)
        {
            BrakesRow output = null;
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
