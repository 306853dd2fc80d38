/*
 * Holds one localization row of three trimmed text cells and returns them by position, by column
 * name or as one debug string. Unlike the stat rows, nothing is parsed, so the constructor never
 * logs an error. A null cell throws on Trim instead.
 */
using UnityEngine;
using System;

namespace Google2u
{
    [System.Serializable]
    public class LocalizationTableRow : IGoogle2uRow 
    {
        //Constructor Sets fields
        public LocalizationTableRow( 
                        string __GOOGLEFU_ID,
                        string __test,
                        string __en,
                        string __de )
        {
            // Trimming strips leading and trailing white space, so " Hallo " is stored as "Hallo".
            _test = __test.Trim();
            _en = __en.Trim();
            _de = __de.Trim();
        }
        
        //Version
        public int Length { get { return 3; } }
        
        //Accessor
        public String this[int i] {get{return GetStringDataByIndex(i);}}
        
        //Variables
        public string _test;
        public string _en;
        public string _de;
        
        //Get Data with index
        public String GetStringDataByIndex(int index)
        {
            String output = string.Empty;
            // Indexes 0, 1 and 2 map to test, en and de, in that order. Any other index returns
            // the empty string, as does any name below other than the exact lower-case "test",
            // "en" or "de".
            switch(index)
            {
                case 0:
                output = _test.ToString();
                break;
                case 1:
                output = _en.ToString();
                break;
                case 2:
                output = _de.ToString();
                break;
            }
            return output;
        }
        //Get Data with generic return
        public String GetStringData(string colID)
        {
            String output = string.Empty;
            switch(colID)
            {
                case "test":
                output = _test.ToString();
                break;
                case "en":
                output = _en.ToString();
                break;
                case "de":
                output = _de.ToString();
                break;
            }
            return output;
        }
        //To String Debug
        public override string ToString()
        {
            String output = string.Empty;
            output += "{test : "+_test.ToString()+"} ";
            output += "{en : "+_en.ToString()+"} ";
            output += "{de : "+_de.ToString()+"} ";
            return output;
        }
    }
}
