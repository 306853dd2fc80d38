/*
 * Base for savers that keep parameter objects in PlayerPrefs as tab-separated name=value text.
 * Params2String reads every instance field declared on the parameter's concrete type by
 * reflection, while CreateParameter builds a new T, matches each pair to a field by name, converts
 * the value by the field's type, calls Initialize and then CheckCompatibility. DeclaredOnly limits
 * both directions to fields declared on the concrete type, so fields inherited from BaseParameter
 * are neither written nor restored.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using Helper;

namespace SaveGame
{
	public abstract class BaseSave
	{
		protected BaseSave ()
		{
		}

		protected void SaveData (string key, string data)
		{
			PlayerPrefs.SetString (key, data);
		}

		protected string LoadData (string key)
		{
			// A missing key yields an empty string, which CreateParameter turns into null.
			return PlayerPrefs.GetString (key, string.Empty);
		}

    	protected T CreateParameter<T> (string data) where T : BaseParameter, new()
		{
			// Null or empty data means nothing was stored, so callers get null and must create
			// their own defaults.
			if (String.IsNullOrEmpty (data)) {
				return null;
			}
			
			// param is typed as BaseParameter so that it can be passed by ref to String2Params.
			BaseParameter param = new T ();
			String2Params (data, ref param);
			
			// Runs after Initialize, which String2Params calls as its last step.
			param.CheckCompatibility ();
			return param as T;
		}

		private void String2Params (string data, ref BaseParameter parameter)
		{
			// split into parameter pairs
			string[] parameters = data.Split (new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
			
			// get all configurable fields in parameters
			FieldInfo[] fields = parameter.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);

			// which field can be set by which parameter?
			for (int i = 0; i < fields.Length; i++) {
				// Every pair is checked against every field, so a pair that matches no field is
				// ignored, and if a key appears twice both are applied and the last one wins.
				for (int j = 0; j < parameters.Length; j++) {
					int delim = parameters [j].IndexOf ('=');
					// Skips pairs without '=' (delim -1) and pairs whose key is shorter than the
					// field name; for a field speed, 'sp=3' has delim 2, which is less than 5.
					if (delim < fields [i].Name.Length) {
						continue;
					}
					
					string key = parameters [j].Substring (0, delim);
					if (key.Equals (fields [i].Name)) {
						// The value is everything after the first '=', because a matching key ends
						// exactly at delim, so the value may itself contain '='.
						string value = parameters [j].Substring (fields [i].Name.Length + 1);
						Type t = fields [i].FieldType; // for convenience
						try {
							// The conversion is chosen by the CLR type name; int, float, bool and
							// char are parsed with the current culture, while Color and Vector3
							// use the invariant culture.
							switch (t.Name) {
							case "String":
							case "string":
								fields [i].SetValue (parameter, value);
								break;
								
							case "Int32":
							case "int":
								fields [i].SetValue (parameter, int.Parse (value));
								break;
								
							case "Single":
							case "float":
								fields [i].SetValue (parameter, float.Parse (value));
								break;
								
							case "Boolean":
							case "bool":
								fields [i].SetValue (parameter, bool.Parse (value));
								break;
								
							case "Char":
							case "char":
								fields [i].SetValue (parameter, char.Parse (value));
								break;
								
							case "Color":
								// Expects four comma-separated components in r,g,b,a order; fewer
								// parts throw, and the catch below logs that.
								string[] rgba = value.Split (new char[] { ',' });
								Color color = new Color (float.Parse (rgba [0], CultureInfo.InvariantCulture), float.Parse (rgba [1], CultureInfo.InvariantCulture), float.Parse (rgba [2], CultureInfo.InvariantCulture), float.Parse (rgba [3], CultureInfo.InvariantCulture));
								fields [i].SetValue (parameter, color);
								break;
								
							case "Vector3":
								string[] xyz = value.Split (new char[] { ',' });
								Vector3 vector = new Vector3 (float.Parse (xyz [0], CultureInfo.InvariantCulture), float.Parse (xyz [1], CultureInfo.InvariantCulture), float.Parse (xyz [2], CultureInfo.InvariantCulture));
								fields [i].SetValue (parameter, vector);
								break;
								
							case "StringParameterList":
								fields [i].SetValue (parameter, new StringParameterList (value));
								break;
							
							default:
								// A field type with no case here is logged and keeps the value the
								// new T gave it.
								Debug.LogError ("Unable to recreate type " + t.Name + " from string. Add explicit conversion!");
								break;
							}
						} catch (Exception e) {
							// A value that fails to convert is logged, and that field keeps the
							// value the new T gave it; the remaining fields are still read.
							Debug.LogException (new Exception ("Error converting data while loading parameter: " + fields [i] + "(" + t.Name + "): " + value, e));
						}
					}
				}
				// Logs each field name after all pairs have been checked against it, whether or
				// not any pair matched.
				Console.LogDebug ("Reading parameter: " + fields [i].Name, ConsoleCategory.SaveGame);
			}
			// Runs once every field has been set, before CreateParameter's compatibility check.
			parameter.Initialize ();
		}

		protected string Params2String (BaseParameter parameter)
		{
			StringBuilder builder = Strings.GetStringBuilder ();
			// Uses the same binding flags as String2Params, so the names written here match the
			// fields looked up on load.
			FieldInfo[] fields = parameter.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);

			for (int i = 0; i < fields.Length; i++) {
				Type fieldType = fields [i].FieldType; // for convenience

				string value = string.Empty;
				try {
					switch (fieldType.Name) {
					case "Color":
						Color color = (Color)fields [i].GetValue (parameter);
						// Each colour component is written with three decimals in the invariant
						// culture, so 0.5 becomes '0.500'.
						value = color.r.ToString ("0.000", CultureInfo.InvariantCulture) + "," + color.g.ToString ("0.000", CultureInfo.InvariantCulture) + "," + color.b.ToString ("0.000", CultureInfo.InvariantCulture) + "," + color.a.ToString ("0.000", CultureInfo.InvariantCulture);
						break;
						
					case "Vector3":
						Vector3 vector = (Vector3)fields [i].GetValue (parameter);
						// Vector3 components use the invariant culture but no fixed number of
						// decimals.
						value = vector.x.ToString (CultureInfo.InvariantCulture) + "," + vector.y.ToString (CultureInfo.InvariantCulture) + "," + vector.z.ToString (CultureInfo.InvariantCulture);
						break;
					
					default:
						// All other types use ToString(); a field holding null throws here, is
						// logged, and is written with an empty value.
						value = fields [i].GetValue (parameter).ToString ();
						break;
					}
				} catch (Exception e) {
					Debug.LogException (new Exception ("Failed to convert parameter to string (Type: " + fieldType.Name + ", Field: " + fields [i].Name, e));
				}
				// Every field is written even if its conversion failed; a field speed holding 3
				// produces 'speed=3' followed by a tab.
				builder.Append (fields [i].Name).Append ("=").Append (value).Append ("\t");
			}

			return Strings.GetResultAndReleaseStringBuilder ();
		}
		
		/// <summary>
		/// Builds one 'id=value' pair followed by a tab, the same shape that Params2String writes.
		/// </summary>
		private string EncodeParameter(string shortID, string value) {
            return shortID + "=" + value + "\t";
        }
        
        /// <summary>
        /// Splits one pair on '='; any result other than exactly two parts is logged as an error.
        /// </summary>
        private void DecodeParameter(string input, out string shortID, out string value) {
            string[] tmp = input.Split('=');
            if (tmp.Length != 2) {
                Debug.LogError("Error parsing part string: " + input);
            }
            shortID = tmp[0];
            value = tmp[1];
        }
	}
}
