/*
 * Holds a hard-coded table of wheel options, each row having a prefab name, availability, a
 * default flag, a price and six stats. WheelsRow parses its values from strings; when a value
 * fails to parse, it logs an error and leaves the field at its default. It returns the values as
 * strings by column index or name. Wheels is a lazily created singleton whose private constructor
 * adds one row per rowIds member in enum order, so each enum value equals its row's list index,
 * and the lookup methods depend on this.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Google2u
{
    [Serializable]
    public class WheelsRow : IGoogle2uRow
    {
        public string _Prefab;
        public bool _Available;
        public bool _Default;
        public int _Price;
        public float _Speed;
        public float _Accelerate;
        public float _Brake;
        public float _Handling;
        public float _Grip;
        public float _Weight;

        /// <summary>
        /// The first argument is the row ID and is not stored; rows are found by list position
        /// instead.
        /// </summary>
        public WheelsRow(string __GOOGLEFU_ID, string __Prefab, string __Available, string __Default, string __Price, string __Speed, string __Accelerate, string __Brake, string __Handling, string __Grip, string __Weight)
        {
            // Only the prefab name is trimmed.
            _Prefab = __Prefab.Trim();

            bool availableValue;
            // bool.TryParse ignores case, so the table's TRUE and FALSE parse; on failure the
            // field stays false.
            if (bool.TryParse(__Available, out availableValue))
                _Available = availableValue;
            else
                Debug.LogError("Failed To Convert _Available string: " + __Available + " to bool");

            bool defaultValue;
            if (bool.TryParse(__Default, out defaultValue))
                _Default = defaultValue;
            else
                Debug.LogError("Failed To Convert _Default string: " + __Default + " to bool");

            int priceValue;
            // Numbers parse with NumberStyles.Any and the invariant culture, so a decimal point
            // reads the same on every device; a failed parse leaves the field at 0.
            if (int.TryParse(__Price, NumberStyles.Any, CultureInfo.InvariantCulture, out priceValue))
                _Price = priceValue;
            else
                Debug.LogError("Failed To Convert _Price string: " + __Price + " to int");

            float speedValue;
            if (float.TryParse(__Speed, NumberStyles.Any, CultureInfo.InvariantCulture, out speedValue))
                _Speed = speedValue;
            else
                Debug.LogError("Failed To Convert _Speed string: " + __Speed + " to float");

            float accelerateValue;
            if (float.TryParse(__Accelerate, NumberStyles.Any, CultureInfo.InvariantCulture, out accelerateValue))
                _Accelerate = accelerateValue;
            else
                Debug.LogError("Failed To Convert _Accelerate string: " + __Accelerate + " to float");

            float brakeValue;
            if (float.TryParse(__Brake, NumberStyles.Any, CultureInfo.InvariantCulture, out brakeValue))
                _Brake = brakeValue;
            else
                Debug.LogError("Failed To Convert _Brake string: " + __Brake + " to float");

            float handlingValue;
            if (float.TryParse(__Handling, NumberStyles.Any, CultureInfo.InvariantCulture, out handlingValue))
                _Handling = handlingValue;
            else
                Debug.LogError("Failed To Convert _Handling string: " + __Handling + " to float");

            float gripValue;
            if (float.TryParse(__Grip, NumberStyles.Any, CultureInfo.InvariantCulture, out gripValue))
                _Grip = gripValue;
            else
                Debug.LogError("Failed To Convert _Grip string: " + __Grip + " to float");

            float weightValue;
            if (float.TryParse(__Weight, NumberStyles.Any, CultureInfo.InvariantCulture, out weightValue))
                _Weight = weightValue;
            else
                Debug.LogError("Failed To Convert _Weight string: " + __Weight + " to float");
        }

        /// <summary>
        /// Counts the ten data columns, Prefab through Weight; the ID is not included.
        /// </summary>
        public int Length { get { return 10; } }

        public string this[int i] { get { return GetStringDataByIndex(i); } }

        /// <summary>
        /// The index follows column order, 0 for Prefab through 9 for Weight; any other index
        /// returns an empty string.
        /// </summary>
        public string GetStringDataByIndex(int index)
        {
            string result = string.Empty;
            switch (index)
            {
                case 0: result = _Prefab.ToString(); break;
                case 1: result = _Available.ToString(); break;
                case 2: result = _Default.ToString(); break;
                case 3: result = _Price.ToString(); break;
                // Values are formatted with the current culture, unlike the invariant-culture
                // parsing in the constructor.
                case 4: result = _Speed.ToString(); break;
                case 5: result = _Accelerate.ToString(); break;
                case 6: result = _Brake.ToString(); break;
                case 7: result = _Handling.ToString(); break;
                case 8: result = _Grip.ToString(); break;
                case 9: result = _Weight.ToString(); break;
            }
            return result;
        }

        /// <summary>
        /// Column names omit the leading underscore; unknown or wrongly cased names return an empty
        /// string.
        /// </summary>
        public string GetStringData(string colID)
        {
            string result = string.Empty;
            switch (colID)
            {
                case "Prefab": result = _Prefab.ToString(); break;
                case "Available": result = _Available.ToString(); break;
                case "Default": result = _Default.ToString(); break;
                case "Price": result = _Price.ToString(); break;
                case "Speed": result = _Speed.ToString(); break;
                case "Accelerate": result = _Accelerate.ToString(); break;
                case "Brake": result = _Brake.ToString(); break;
                case "Handling": result = _Handling.ToString(); break;
                case "Grip": result = _Grip.ToString(); break;
                case "Weight": result = _Weight.ToString(); break;
            }
            return result;
        }

        public override string ToString()
        {
            string result = string.Empty;
            result += "{Prefab : " + _Prefab.ToString() + "} ";
            result += "{Available : " + _Available.ToString() + "} ";
            result += "{Default : " + _Default.ToString() + "} ";
            result += "{Price : " + _Price.ToString() + "} ";
            result += "{Speed : " + _Speed.ToString() + "} ";
            result += "{Accelerate : " + _Accelerate.ToString() + "} ";
            result += "{Brake : " + _Brake.ToString() + "} ";
            result += "{Handling : " + _Handling.ToString() + "} ";
            result += "{Grip : " + _Grip.ToString() + "} ";
            result += "{Weight : " + _Weight.ToString() + "} ";
            return result;
        }
    }

    public sealed class Wheels : IGoogle2uDB
    {
        public enum rowIds
        {
            WH_STREET = 0,
            WH_RACING = 1,
            WH_OFFROAD = 2,
            WH_SPIKES = 3,
        }

        /// <summary>
        /// Names in the same order as rowIds, one per row.
        /// </summary>
        public string[] rowNames = new string[] { "WH_STREET", "WH_RACING", "WH_OFFROAD", "WH_SPIKES" };
        public List<WheelsRow> Rows = new List<WheelsRow>();

        private Wheels()
        {
            // Rows must stay in rowIds order, since lookups index the list by enum value.
            Rows.Add(new WheelsRow("WH_STREET", "wh_a", "TRUE", "TRUE", "20", "5", "0", "1", "1", "5", "7"));
            Rows.Add(new WheelsRow("WH_RACING", "wh_b", "FALSE", "FALSE", "80", "8", "1", "0", "0", "2", "4"));
            // Example: this row parses to prefab wh_c, available, not default, price 120, speed 4,
            // grip 12 and weight 9.
            Rows.Add(new WheelsRow("WH_OFFROAD", "wh_c", "TRUE", "FALSE", "120", "4", "2", "3", "3", "12", "9"));
            Rows.Add(new WheelsRow("WH_SPIKES", "wh_d", "TRUE", "FALSE", "120", "0", "4", "6", "2", "19", "12"));
        }

        /// <summary>
        /// The nested class's static constructor builds the single instance the first time this
        /// property is read.
        /// </summary>
        public static Wheels Instance { get { return NestedWheels.instance; } }

        /// <summary>
        /// Returns the row through the IGoogle2uRow interface, or null if the name is unknown.
        /// </summary>
        public IGoogle2uRow GetGenRow(string in_RowString)
        {
            IGoogle2uRow row = null;
            try
            {
                // Enum.Parse is case-sensitive and throws ArgumentException for an unknown name,
                // which is logged and yields null. A numeric string such as 7 parses but indexes
                // past the list, and the resulting ArgumentOutOfRangeException, a subclass of
                // ArgumentException, is caught the same way.
                row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
            }
            catch (ArgumentException)
            {
                Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }
            return row;
        }

        public IGoogle2uRow GetGenRow(rowIds in_RowID)
        {
            IGoogle2uRow row = null;
            try
            {
                // A defined rowIds value is its row's position, so the list is indexed directly.
                row = Rows[(int)in_RowID];
            }
            catch (KeyNotFoundException ex)
            {
                Debug.LogError(in_RowID + " not found: " + ex.Message);
            }
            return row;
        }

        /// <summary>
        /// Same lookup as GetGenRow(rowIds), typed as WheelsRow.
        /// </summary>
        public WheelsRow GetRow(rowIds in_RowID)
        {
            WheelsRow row = null;
            try
            {
                row = Rows[(int)in_RowID];
            }
            catch (KeyNotFoundException ex)
            {
                Debug.LogError(in_RowID + " not found: " + ex.Message);
            }
            return row;
        }

        public WheelsRow GetRow(string in_RowString)
        {
            WheelsRow row = null;
            try
            {
                // Same lookup as the string overload of GetGenRow, typed as WheelsRow.
                row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
            }
            catch (ArgumentException)
            {
                Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }
            return row;
        }

        private class NestedWheels
        {
            internal static readonly Wheels instance;

            static NestedWheels()
            {
                // Runs once, the first time NestedWheels is accessed.
                instance = new Wheels();
            }
        }
    }
}
