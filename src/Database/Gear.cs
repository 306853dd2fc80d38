/*
 * Holds the gear table as a singleton that is built once: the private constructor adds eight rows,
 * and each lookup maps a row name or rowIds value to a list index. The enum value is the index, so
 * rowIds, rowNames and the order of the Add calls must match one to one. Adding a gear in only one
 * of them shifts every later lookup onto the wrong row. The string lookups log a name they cannot
 * resolve and return null instead of throwing.
 */
using UnityEngine;

namespace Google2u
{
	public sealed class Gear : IGoogle2uDB
    {
        public enum rowIds
        {GR_SINGLE_SLOW,GR_SINGLE_FAST,GR_HUB3,GR_HUB7,GR_HUB14,GR_DERAILLEUR_SLOW,GR_DERAILLEUR_MEDIUM,GR_DERAILLEUR_FAST}

        /// <summary>
        /// Rows is filled by its field initializer before this body runs. The eight Add calls must
        /// follow the rowIds order, because lookups use the enum value as the list index:
        /// GR_SINGLE_SLOW is 0 and GR_DERAILLEUR_FAST is 7.
        /// </summary>
        private Gear ()
        {
        //	ROW_ID		Prefab		Available		Default		Speed		Accelerate		Brake		Handling		Grip		Weight
        //  GR_SINGLE_SLOW		gearSingleSlow		FALSE		FALSE		1		8		0		0		0		1
            Rows.Add(new GearRow ( "GR_SINGLE_SLOW" , "gearSingleSlow" , "FALSE" , "FALSE" , "10" , "1.0" , "8.0" , "0.0" , "0.0" , "0.0" , "1.0"));
        //  GR_SINGLE_FAST		gearSingleFast		TRUE		TRUE		8		1		0		0		0		1
            Rows.Add(new GearRow ( "GR_SINGLE_FAST" , "gearSingleFast" , "TRUE" , "TRUE" , "10" , "8.0" , "1.0" , "0.0" , "0.0" , "0.0" , "1.0"));
        //  GR_HUB3		gearHub		FALSE		FALSE		5		3		0		0		0		7
            Rows.Add(new GearRow ( "GR_HUB3" , "gearHub" , "FALSE" , "FALSE" , "30" , "5.0" , "3.0" , "0.0" , "0.0" , "0.0" , "7.0"));
        //  GR_HUB7		gearHub		TRUE		FALSE		5		4		0		0		0		7
            Rows.Add(new GearRow ( "GR_HUB7" , "gearHub" , "TRUE" , "FALSE" , "50" , "5.0" , "4.0" , "0.0" , "0.0" , "0.0" , "7.0"));
        //  GR_HUB14		gearHub		FALSE		FALSE		6		10		0		0		0		5
            Rows.Add(new GearRow ( "GR_HUB14" , "gearHub" , "FALSE" , "FALSE" , "500" , "6.0" , "10.0" , "0.0" , "0.0" , "0.0" , "5.0"));
        //  GR_DERAILLEUR_SLOW		gearSlow		TRUE		FALSE		4		14		0		0		0		3
            Rows.Add(new GearRow ( "GR_DERAILLEUR_SLOW" , "gearSlow" , "TRUE" , "FALSE" , "200" , "4.0" , "14.0" , "0.0" , "0.0" , "0.0" , "3.0"));
        //  GR_DERAILLEUR_MEDIUM		gearMedium		TRUE		FALSE		8		10		0		0		0		3
            Rows.Add(new GearRow ( "GR_DERAILLEUR_MEDIUM" , "gearMedium" , "TRUE" , "FALSE" , "200" , "8.0" , "10.0" , "0.0" , "0.0" , "0.0" , "3.0"));
        //  GR_DERAILLEUR_FAST		gearFast		TRUE		FALSE		12		6		0		0		0		3
            Rows.Add(new GearRow ( "GR_DERAILLEUR_FAST" , "gearFast" , "TRUE" , "FALSE" , "200" , "12.0" , "6.0" , "0.0" , "0.0" , "0.0" , "3.0"));
        }


        private class NestedGear
        {
            /// <summary>
            /// The explicit static constructor stops the runtime from initializing the field early.
            /// The Gear table is therefore built on the first read of Instance, and type
            /// initialization runs it only once.
            /// </summary>
            static NestedGear() {}
            internal static readonly Gear instance = new Gear ();
        }
        public static Gear Instance { get { return NestedGear.instance; } }

        //add access methods to access enum defined in designer
        public System.Collections.Generic.List<GearRow> Rows = new System.Collections.Generic.List<GearRow>();
        /// <summary>
        /// rowNames repeats the enum names in the same order. None of the lookups in this class
        /// read it, so it has to be kept in step with rowIds by hand.
        /// </summary>
        public string[] rowNames = new string[] {"GR_SINGLE_SLOW", "GR_SINGLE_FAST", "GR_HUB3", "GR_HUB7", "GR_HUB14", "GR_DERAILLEUR_SLOW", "GR_DERAILLEUR_MEDIUM", "GR_DERAILLEUR_FAST"};

        public IGoogle2uRow GetGenRow(string in_RowString)
        {
            IGoogle2uRow output = null;
            try
            {
                // "GR_HUB7" parses to 3 and returns Rows[3], the hub priced 50, while "GR_hub7"
                // fails because parsing is case-sensitive. "8" parses to an undefined value and
                // the list index throws ArgumentOutOfRangeException, an ArgumentException, so it
                // is logged here and null is returned.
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
                // The enum value is cast straight to the list index, so GR_DERAILLEUR_SLOW (5)
                // returns Rows[5].
                output = Rows[(int)in_RowID];
            }
            catch(System.Collections.Generic.KeyNotFoundException ex)
            {
                Debug.LogError(in_RowID + " not found: " + ex.Message);
            }
            return output;
        }
        public GearRow GetRow(rowIds in_RowID)
        {
            GearRow output = null;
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
        public GearRow GetRow(string in_RowString)
        {
            GearRow output = null;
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
