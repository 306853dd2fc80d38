/*
 * Turns one spreadsheet row, given as strings, into typed suspension fields and reads them back as
 * strings by column position or column name. The constructor parses each value with TryParse. A
 * flag or number that does not parse logs an error and leaves its field at the type's default
 * (false or 0), so a bad cell yields a zeroed stat rather than an exception. Numbers are parsed
 * with the invariant culture, while the readers and ToString format with the current culture. The
 * ten columns keep one order everywhere: Prefab, Available, Default, Price, Speed, Accelerate,
 * Brake, Handling, Grip, Weight, matching Length and index cases 0 to 9.
 */
using UnityEngine;
using System;

namespace Google2u
{
    [System.Serializable]
    public class SuspensionRow : IGoogle2uRow 
    {
        //Constructor Sets fields
        public SuspensionRow( 
                        string __GOOGLEFU_ID,
                        string __Prefab,
                        string __Available,
                        string __Default,
                        string __Price,
                        string __Speed,
                        string __Accelerate,
                        string __Brake,
                        string __Handling,
                        string __Grip,
                        string __Weight )
        {
            // Prefab is kept as text, with only the surrounding whitespace removed, so "  Coil "
            // becomes "Coil".
            _Prefab = __Prefab.Trim();
            bool b_Available;
            // bool.TryParse accepts "true" or "false" in any letter case, with surrounding
            // whitespace allowed; "1", "yes" or an empty cell fail.
            if(bool.TryParse(__Available, out b_Available)) 
            {
                _Available = b_Available;
            } 
            else 
            {
                // On failure _Available stays false, the field's default, and construction goes on
                // with the next column.
                Debug.LogError("Failed To Convert _Available string: " +__Available+" to bool");
            }
            bool b_Default;
            if(bool.TryParse(__Default, out b_Default)) 
            {
                _Default = b_Default;
            } 
            else 
            {
                Debug.LogError("Failed To Convert _Default string: " +__Default+" to bool");
            }
            int o_Price;
            // Integer plus Float and AllowExponent lets a price cell such as "1e3" parse to 1000
            // and "250.0" to 250. A nonzero fraction such as "250.5" fails, because the result
            // must be a whole int, and leaves _Price at 0.
            if (int.TryParse(__Price,System.Globalization.NumberStyles.Integer | System.Globalization.NumberStyles.AllowExponent | System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out o_Price))
            {
                _Price = o_Price;
            }
            else
            {
                Debug.LogError("Failed To Convert _Price string: " +__Price+" to int");
            }
            float o_Speed;
            // The invariant culture fixes the decimal separator to a dot, so "1.5" gives 1.5
            // whatever the machine's locale. "1,5" fails, since thousands separators are not
            // allowed, and leaves the field at 0. The same parse is repeated for each float column
            // below.
            if (float.TryParse(__Speed,System.Globalization.NumberStyles.Integer | System.Globalization.NumberStyles.AllowExponent | System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out o_Speed))
            {
                _Speed = o_Speed;
            }
            else
            {
                Debug.LogError("Failed To Convert _Speed string: " +__Speed+" to float");
            }
            float o_Accelerate;
            if (float.TryParse(__Accelerate,System.Globalization.NumberStyles.Integer | System.Globalization.NumberStyles.AllowExponent | System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out o_Accelerate))
            {
                _Accelerate = o_Accelerate;
            }
            else
            {
                Debug.LogError("Failed To Convert _Accelerate string: " +__Accelerate+" to float");
            }
            float o_Brake;
            if (float.TryParse(__Brake,System.Globalization.NumberStyles.Integer | System.Globalization.NumberStyles.AllowExponent | System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out o_Brake))
            {
                _Brake = o_Brake;
            }
            else
            {
                Debug.LogError("Failed To Convert _Brake string: " +__Brake+" to float");
            }
            float o_Handling;
            if (float.TryParse(__Handling,System.Globalization.NumberStyles.Integer | System.Globalization.NumberStyles.AllowExponent | System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out o_Handling))
            {
                _Handling = o_Handling;
            }
            else
            {
                Debug.LogError("Failed To Convert _Handling string: " +__Handling+" to float");
            }
            float o_Grip;
            if (float.TryParse(__Grip,System.Globalization.NumberStyles.Integer | System.Globalization.NumberStyles.AllowExponent | System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out o_Grip))
            {
                _Grip = o_Grip;
            }
            else
            {
                Debug.LogError("Failed To Convert _Grip string: " +__Grip+" to float");
            }
            float o_Weight;
            if (float.TryParse(__Weight,System.Globalization.NumberStyles.Integer | System.Globalization.NumberStyles.AllowExponent | System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out o_Weight))
            {
                _Weight = o_Weight;
            }
            else
            {
                Debug.LogError("Failed To Convert _Weight string: " +__Weight+" to float");
            }
        }
        
        //Version
        public int Length { get { return 10; } }
        
        //Accessor
        public String this[int i] {get{return GetStringDataByIndex(i);}}
        
        //Variables
        public string _Prefab;
        /// <summary>
        /// These are public fields, so Unity's serializer stores them on this [Serializable] class.
        /// Each keeps its default when its cell failed to parse.
        /// </summary>
        public bool _Available;
        public bool _Default;
        public int _Price;
        public float _Speed;
        public float _Accelerate;
        public float _Brake;
        public float _Handling;
        public float _Grip;
        public float _Weight;
        
        //Get Data with index
        public String GetStringDataByIndex(int index)
        {
            // The index is the column position, from 0 for Prefab to 9 for Weight. Any other
            // index, negative or 10 and up, falls through the switch and returns the empty string
            // instead of throwing.
            String output = string.Empty;
            switch(index)
            {
                case 0:
                output = _Prefab.ToString();
                break;
                case 1:
                output = _Available.ToString();
                break;
                case 2:
                output = _Default.ToString();
                break;
                case 3:
                output = _Price.ToString();
                break;
                case 4:
                // Floats print with the current culture's ToString, so 1.5 can come out as "1,5"
                // in a locale that uses a comma separator.
                output = _Speed.ToString();
                break;
                case 5:
                output = _Accelerate.ToString();
                break;
                case 6:
                output = _Brake.ToString();
                break;
                case 7:
                output = _Handling.ToString();
                break;
                case 8:
                output = _Grip.ToString();
                break;
                case 9:
                output = _Weight.ToString();
                break;
            }
            return output;
        }
        //Get Data with generic return
        public String GetStringData(string colID)
        {
            // Column names match case-sensitively and without the field prefix: "Speed" works, but
            // "speed" or "_Speed" fall through and return the empty string.
            String output = string.Empty;
            switch(colID)
            {
                case "Prefab":
                output = _Prefab.ToString();
                break;
                case "Available":
                output = _Available.ToString();
                break;
                case "Default":
                output = _Default.ToString();
                break;
                case "Price":
                output = _Price.ToString();
                break;
                case "Speed":
                output = _Speed.ToString();
                break;
                case "Accelerate":
                output = _Accelerate.ToString();
                break;
                case "Brake":
                output = _Brake.ToString();
                break;
                case "Handling":
                output = _Handling.ToString();
                break;
                case "Grip":
                output = _Grip.ToString();
                break;
                case "Weight":
                output = _Weight.ToString();
                break;
            }
            return output;
        }
        //To String Debug
        public override string ToString()
        {
            // Builds a one-line dump in column order, such as {Prefab : Coil} {Available : True}
            // and so on, with bools printed as True/False and a trailing space after the last
            // entry.
            String output = string.Empty;
            output += "{Prefab : "+_Prefab.ToString()+"} ";
            output += "{Available : "+_Available.ToString()+"} ";
            output += "{Default : "+_Default.ToString()+"} ";
            output += "{Price : "+_Price.ToString()+"} ";
            output += "{Speed : "+_Speed.ToString()+"} ";
            output += "{Accelerate : "+_Accelerate.ToString()+"} ";
            output += "{Brake : "+_Brake.ToString()+"} ";
            output += "{Handling : "+_Handling.ToString()+"} ";
            output += "{Grip : "+_Grip.ToString()+"} ";
            output += "{Weight : "+_Weight.ToString()+"} ";
            return output;
        }
    }
}
