/*
 * Holds the frame table as a singleton that is built once: the private constructor fills Rows, and
 * every lookup turns a row name or rowIds value into a list index. Names resolve through the enum,
 * so rowIds, rowNames and the order of the Rows.Add calls must stay in the same order. Inserting a
 * row in one place but not the others shifts every later lookup onto the wrong row. A name that
 * fails to parse is logged and answered with null rather than thrown.
 */
using UnityEngine;

namespace Google2u
{
	public sealed class Frame : IGoogle2uDB
    {
        public enum rowIds
        {FR_OLDSCHOOL,FR_TOURING,FR_RACE,FR_CROSS,FR_MTB}

        /// <summary>
        /// Rows is set by its field initializer before this body runs, even though it is declared
        /// further down, so the Add calls never see a null list. Each row's position here is its
        /// enum value: FR_OLDSCHOOL is index 0 and FR_MTB is index 4.
        /// </summary>
        private Frame ()
        {
        //	ROW_ID		Prefab		Available		Default		Speed		Accelerate		Brake		Handling		Grip		Weight
        //  FR_OLDSCHOOL		frame_a		FALSE		FALSE		1		0		0		3		0		20
            Rows.Add(new FrameRow ( "FR_OLDSCHOOL" , "frame_a" , "FALSE" , "FALSE" , "50" , "1.0" , "0.0" , "0.0" , "3.0" , "0.0" , "20.0"));
        //  FR_TOURING		frame_b		TRUE		TRUE		3		1		0		6		0		15
            Rows.Add(new FrameRow ( "FR_TOURING" , "frame_b" , "TRUE" , "TRUE" , "120" , "3.0" , "1.0" , "0.0" , "6.0" , "0.0" , "15.0"));
        //  FR_RACE		frame_c		FALSE		FALSE		5		2		0		1		0		6
            Rows.Add(new FrameRow ( "FR_RACE" , "frame_c" , "FALSE" , "FALSE" , "250" , "5.0" , "2.0" , "0.0" , "1.0" , "0.0" , "6.0"));
        //  FR_CROSS		frame_a		TRUE		FALSE		3		1		0		11		2		10
            Rows.Add(new FrameRow ( "FR_CROSS" , "frame_a" , "TRUE" , "FALSE" , "250" , "3.0" , "1.0" , "0.0" , "11.0" , "2.0" , "10.0"));
        //  FR_MTB		frame_c		TRUE		FALSE		2		1		0		15		4		12
            Rows.Add(new FrameRow ( "FR_MTB" , "frame_c" , "TRUE" , "FALSE" , "400" , "2.0" , "1.0" , "0.0" , "15.0" , "4.0" , "12.0"));
        }


        private class NestedFrame
        {
            /// <summary>
            /// An explicit static constructor stops the runtime from running the field initializer
            /// early. The Frame is therefore built on the first read of Instance, and type
            /// initialization runs it only once, even across threads.
            /// </summary>
            static NestedFrame() {}
            internal static readonly Frame instance = new Frame ();
        }
        public static Frame Instance { get { return NestedFrame.instance; } }

        //add access methods to access enum defined in designer
        public System.Collections.Generic.List<FrameRow> Rows = new System.Collections.Generic.List<FrameRow>();
        public string[] rowNames = new string[] {"FR_OLDSCHOOL", "FR_TOURING", "FR_RACE", "FR_CROSS", "FR_MTB"};

        public IGoogle2uRow GetGenRow(string in_RowString)
        {
            IGoogle2uRow output = null;
            try
            {
                // Parsing is case-sensitive and also accepts numeric strings, so "2" gives
                // FR_RACE. "7" parses but then fails the list index; that
                // ArgumentOutOfRangeException is an ArgumentException, so it is logged here too. A
                // null string throws ArgumentNullException, which this catch also takes.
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
                // The enum value is used directly as the list index, so FR_CROSS (3) returns
                // Rows[3].
                output = Rows[(int)in_RowID];
            }
            catch(System.Collections.Generic.KeyNotFoundException ex)
            {
                Debug.LogError(in_RowID + " not found: " + ex.Message);
            }
            return output;
        }
        public FrameRow GetRow(rowIds in_RowID)
        {
            FrameRow output = null;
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
        public FrameRow GetRow(string in_RowString)
        {
            FrameRow output = null;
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
