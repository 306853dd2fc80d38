/*
 * Holds the current language's strings in a key-to-text dictionary built from the Google2u
 * localization table. ChangeLanguage rebuilds the dictionary and raises the ChangeLanguage event,
 * and Initialize applies the saved language. A lookup upper-cases the key, and a missing key
 * returns the key prefixed with "#".
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class LocalizationManager : Manager<LocalizationManager>
{
	public enum Language
	{
		test = -1,
		en,
		de
	}

	public static Language CurrentLanguage { get; private set; }

	private Dictionary<string, string> m_dictionary = new Dictionary<string, string>();

	public static string GetLocalizedString( string key )
	{
		return Instance.LocalizedString( key );
	}

	public static void ChangeLanguage( Language newLang )
	{
		Instance.LoadLanguage( newLang );
		EventManager.TriggerEvent( EventCollection.ChangeLanguage );
	}

	protected override void Initialize()
	{
		ChangeLanguage( (Language)SaveManager.Settings.Current.language );
	}

	void LoadLanguage( Language lang )
	{
		CurrentLanguage = lang;
		m_dictionary.Clear();
		Google2u.LocalizationTableRow localizationTableRow = null;
		for( int i = 0; i < Google2u.LocalizationTable.Instance.rowNames.Length; i++ )
		{
			if( string.IsNullOrEmpty( Google2u.LocalizationTable.Instance.rowNames[i] ) )
			{
				continue;
			}

			localizationTableRow = Google2u.LocalizationTable.Instance.GetRow( Google2u.LocalizationTable.Instance.rowNames[i] );

			switch( CurrentLanguage )
			{
				case Language.en:
					// Dictionary.Add throws if two rows share a name.
					m_dictionary.Add( Google2u.LocalizationTable.Instance.rowNames[i], FixSpecialChars( localizationTableRow._en ) );
					break;
				case Language.de:
					m_dictionary.Add( Google2u.LocalizationTable.Instance.rowNames[i], FixSpecialChars( localizationTableRow._de ) );
					break;
				case Language.test:
					m_dictionary.Add( Google2u.LocalizationTable.Instance.rowNames[i], FixSpecialChars( localizationTableRow._test ) );
					break;
			}
		}
	}

	string FixSpecialChars(string input)
	{
		// Turns the two-character sequences backslash-n and backslash-t stored in table cells into
		// real newline and tab characters.
		input = input.Replace("\\n", "\n");
		input = input.Replace("\\t", "\t");
		
		return input;
	}

	string LocalizedString( string key )
	{
		// Keys are upper-cased here but stored under the row names as they are, so only rows named
		// in upper case can be found. For example, a row named "menu_start" is looked up as
		// "MENU_START" and returns "#MENU_START".
		key = key.ToUpper();

		if( m_dictionary.ContainsKey( key ) )
		{
			return m_dictionary[key];
		}
		else
		{
			return "#" + key;
		}
	}
}
