using UnityEngine;

namespace Google2u
{
	public sealed class LocalizationTable : IGoogle2uDB
    {
        public enum rowIds
        {SPEED,ACCELERATION,BRAKES,GRIP,HANDLING,FRAME,WHEELS,GEAR,SUSPENSION,FR_OLDSCHOOL,FR_TOURING,FR_RACE,FR_CROSS,FR_MTB,WH_STREET,WH_RACING,WH_OFFROAD,WH_SPIKES,BR_COASTER,BR_RIM,BR_DISC,BR_HYDRAULIC,GR_SINGLE_SLOW,GR_SINGLE_FAST,GR_HUB3,GR_HUB7,GR_HUB14,GR_DERAILLEUR_SLOW,GR_DERAILLEUR_MEDIUM,GR_DERAILLEUR_FAST,SU_RIGID,SU_FORK,SU_FULL,SU_DOWNHILL}

        private LocalizationTable ()
        {
        //	ROW_ID		test		en		de
        //  SPEED		SPEED		Speed		Geschwindigkeit
            Rows.Add(new LocalizationTableRow ( "SPEED" , "SPEED" , "Speed" , "Geschwindigkeit"));
        //  ACCELERATION		ACCELERATION		Acceleration		Beschleunigung
            Rows.Add(new LocalizationTableRow ( "ACCELERATION" , "ACCELERATION" , "Acceleration" , "Beschleunigung"));
        //  BRAKES		BRAKES		Brakes		Bremsen
            Rows.Add(new LocalizationTableRow ( "BRAKES" , "BRAKES" , "Brakes" , "Bremsen"));
        //  GRIP		GRIP		Grip		Haftung
            Rows.Add(new LocalizationTableRow ( "GRIP" , "GRIP" , "Grip" , "Haftung"));
        //  HANDLING		HANDLING		Handling		Lenkverhalten
            Rows.Add(new LocalizationTableRow ( "HANDLING" , "HANDLING" , "Handling" , "Lenkverhalten"));
        //  FRAME		FRAME		Frame		Rahmen
            Rows.Add(new LocalizationTableRow ( "FRAME" , "FRAME" , "Frame" , "Rahmen"));
        //  WHEELS		WHEELS		Wheels		Räder
            Rows.Add(new LocalizationTableRow ( "WHEELS" , "WHEELS" , "Wheels" , "Räder"));
        //  GEAR		GEAR		Gears		Schaltung
            Rows.Add(new LocalizationTableRow ( "GEAR" , "GEAR" , "Gears" , "Schaltung"));
        //  SUSPENSION		SUSPENSION		Suspension		Federung
            Rows.Add(new LocalizationTableRow ( "SUSPENSION" , "SUSPENSION" , "Suspension" , "Federung"));
        //  FR_OLDSCHOOL		FR_OLDSCHOOL		Old School		Oldschool
            Rows.Add(new LocalizationTableRow ( "FR_OLDSCHOOL" , "FR_OLDSCHOOL" , "Old School" , "Oldschool"));
        //  FR_TOURING		FR_TOURING		Touring		Tourenrad
            Rows.Add(new LocalizationTableRow ( "FR_TOURING" , "FR_TOURING" , "Touring" , "Tourenrad"));
        //  FR_RACE		FR_RACE		Racer		Rennrad
            Rows.Add(new LocalizationTableRow ( "FR_RACE" , "FR_RACE" , "Racer" , "Rennrad"));
        //  FR_CROSS		FR_CROSS		Cross		Crossrad
            Rows.Add(new LocalizationTableRow ( "FR_CROSS" , "FR_CROSS" , "Cross" , "Crossrad"));
        //  FR_MTB		FR_MTB		Mountain Bike		Mountainbike
            Rows.Add(new LocalizationTableRow ( "FR_MTB" , "FR_MTB" , "Mountain Bike" , "Mountainbike"));
        //  WH_STREET		WH_STREET		Street Tyres		Straßenreifen
            Rows.Add(new LocalizationTableRow ( "WH_STREET" , "WH_STREET" , "Street Tyres" , "Straßenreifen"));
        //  WH_RACING		WH_RACING		Racing Tyres		Rennreifen
            Rows.Add(new LocalizationTableRow ( "WH_RACING" , "WH_RACING" , "Racing Tyres" , "Rennreifen"));
        //  WH_OFFROAD		WH_OFFROAD		Off-Road Tyres		Geländereifen
            Rows.Add(new LocalizationTableRow ( "WH_OFFROAD" , "WH_OFFROAD" , "Off-Road Tyres" , "Geländereifen"));
        //  WH_SPIKES		WH_SPIKES		Spiked Tyres		Spikereifen
            Rows.Add(new LocalizationTableRow ( "WH_SPIKES" , "WH_SPIKES" , "Spiked Tyres" , "Spikereifen"));
        //  BR_COASTER		BR_COASTER		Coaster Brake		Rücktrittbremse
            Rows.Add(new LocalizationTableRow ( "BR_COASTER" , "BR_COASTER" , "Coaster Brake" , "Rücktrittbremse"));
        //  BR_RIM		BR_RIM		Rim Brakes		Felgenbremsen
            Rows.Add(new LocalizationTableRow ( "BR_RIM" , "BR_RIM" , "Rim Brakes" , "Felgenbremsen"));
        //  BR_DISC		BR_DISC		Disc Brakes		Scheibenbremsen
            Rows.Add(new LocalizationTableRow ( "BR_DISC" , "BR_DISC" , "Disc Brakes" , "Scheibenbremsen"));
        //  BR_HYDRAULIC		BR_HYDRAULIC		Hydraulic Disc Brakes		Hydraulische Scheibenbremsen
            Rows.Add(new LocalizationTableRow ( "BR_HYDRAULIC" , "BR_HYDRAULIC" , "Hydraulic Disc Brakes" , "Hydraulische Scheibenbremsen"));
        //  GR_SINGLE_SLOW		GR_SINGLE_SLOW		Single Speed Low		Eingang kurz
            Rows.Add(new LocalizationTableRow ( "GR_SINGLE_SLOW" , "GR_SINGLE_SLOW" , "Single Speed Low" , "Eingang kurz"));
        //  GR_SINGLE_FAST		GR_SINGLE_FAST		Single Speed High		Eingang lang
            Rows.Add(new LocalizationTableRow ( "GR_SINGLE_FAST" , "GR_SINGLE_FAST" , "Single Speed High" , "Eingang lang"));
        //  GR_HUB3		GR_HUB3		3-Speed Hub		3-Gang-Nabe
            Rows.Add(new LocalizationTableRow ( "GR_HUB3" , "GR_HUB3" , "3-Speed Hub" , "3-Gang-Nabe"));
        //  GR_HUB7		GR_HUB7		7-Speed Hub		7-Gang-Nabe
            Rows.Add(new LocalizationTableRow ( "GR_HUB7" , "GR_HUB7" , "7-Speed Hub" , "7-Gang-Nabe"));
        //  GR_HUB14		GR_HUB14		14-Speed Hub		14-Gang-Nabe
            Rows.Add(new LocalizationTableRow ( "GR_HUB14" , "GR_HUB14" , "14-Speed Hub" , "14-Gang-Nabe"));
        //  GR_DERAILLEUR_SLOW		GR_DERAILLEUR_SLOW		Derailleur Climbing		Kettenschaltung Berg
            Rows.Add(new LocalizationTableRow ( "GR_DERAILLEUR_SLOW" , "GR_DERAILLEUR_SLOW" , "Derailleur Climbing" , "Kettenschaltung Berg"));
        //  GR_DERAILLEUR_MEDIUM		GR_DERAILLEUR_MEDIUM		Derailleur All-Round		Kettenschaltung Allround
            Rows.Add(new LocalizationTableRow ( "GR_DERAILLEUR_MEDIUM" , "GR_DERAILLEUR_MEDIUM" , "Derailleur All-Round" , "Kettenschaltung Allround"));
        //  GR_DERAILLEUR_FAST		GR_DERAILLEUR_FAST		Derailleur Speed		Kettenschaltung Tempo
            Rows.Add(new LocalizationTableRow ( "GR_DERAILLEUR_FAST" , "GR_DERAILLEUR_FAST" , "Derailleur Speed" , "Kettenschaltung Tempo"));
        //  SU_RIGID		SU_RIGID		Rigid Fork		Starrgabel
            Rows.Add(new LocalizationTableRow ( "SU_RIGID" , "SU_RIGID" , "Rigid Fork" , "Starrgabel"));
        //  SU_FORK		SU_FORK		Suspension Fork		Federgabel
            Rows.Add(new LocalizationTableRow ( "SU_FORK" , "SU_FORK" , "Suspension Fork" , "Federgabel"));
        //  SU_FULL		SU_FULL		Full Suspension		Vollfederung
            Rows.Add(new LocalizationTableRow ( "SU_FULL" , "SU_FULL" , "Full Suspension" , "Vollfederung"));
        //  SU_DOWNHILL		SU_DOWNHILL		Downhill Suspension		Downhill-Federung
            Rows.Add(new LocalizationTableRow ( "SU_DOWNHILL" , "SU_DOWNHILL" , "Downhill Suspension" , "Downhill-Federung"));
        }


        private class NestedLocalizationTable
        {
            static NestedLocalizationTable() {}
            internal static readonly LocalizationTable instance = new LocalizationTable ();
        }
        public static LocalizationTable Instance { get { return NestedLocalizationTable.instance; } }

        //add access methods to access enum defined in designer
        public System.Collections.Generic.List<LocalizationTableRow> Rows = new System.Collections.Generic.List<LocalizationTableRow>();
        public string[] rowNames = new string[] {"SPEED", "ACCELERATION", "BRAKES", "GRIP", "HANDLING", "FRAME", "WHEELS", "GEAR", "SUSPENSION", "FR_OLDSCHOOL", "FR_TOURING", "FR_RACE", "FR_CROSS", "FR_MTB", "WH_STREET", "WH_RACING", "WH_OFFROAD", "WH_SPIKES", "BR_COASTER", "BR_RIM", "BR_DISC", "BR_HYDRAULIC", "GR_SINGLE_SLOW", "GR_SINGLE_FAST", "GR_HUB3", "GR_HUB7", "GR_HUB14", "GR_DERAILLEUR_SLOW", "GR_DERAILLEUR_MEDIUM", "GR_DERAILLEUR_FAST", "SU_RIGID", "SU_FORK", "SU_FULL", "SU_DOWNHILL"};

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
        public LocalizationTableRow GetRow(rowIds in_RowID)
        {
            LocalizationTableRow output = null;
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
        public LocalizationTableRow GetRow(string in_RowString)
        {
            LocalizationTableRow output = null;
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
