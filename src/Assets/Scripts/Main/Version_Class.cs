/*
 * On Awake, reads the "version" text resource and publishes its parts through static properties.
 * The text must hold five dot-separated integers. The build number combines the fourth and fifth
 * parts, and the fifth also counts days after a fixed start date to produce a readable Date.
 */
using UnityEngine;
using System;

public class Version : MonoBehaviour
{
	public static int MajorRelease { get; private set; }
	public static int MinorRelease { get; private set; }
	public static int PatchLevel { get; private set; }
	public static int BuildNumber { get; private set; }
	public static string FullVersion { get; private set; }
	public static string Date { get; private set; }

	void Awake()
	{
		LoadAndParseVersionTxtFile();
	}

	static bool LoadAndParseVersionTxtFile()
	{
		MajorRelease = 0; MinorRelease = 0; PatchLevel = 0; BuildNumber = 0;

		TextAsset versionTxt = Resources.Load<TextAsset>( "version" );

		if( versionTxt != null )
		{
			string fullTxt = versionTxt.text;
			string[] split = fullTxt.Split( '.' );

			int major = 0;
			int minor = 0;
			int patch = 0;
			int buildBase = 0;
			int buildDays = 0;

			if( int.TryParse( split[0], out major ) &&
				int.TryParse( split[1], out minor ) &&
				int.TryParse( split[2], out patch ) &&
				int.TryParse( split[3], out buildBase ) &&
				int.TryParse( split[4], out buildDays ) )
			{
				MajorRelease = major;
				MinorRelease = minor;
				PatchLevel = patch;
				// For example, "1.2.3.4.567" gives 4 * 10000 + 567 = 40567. The two parts stay
				// distinct only while the days part is below 10000.
				BuildNumber = buildBase * 10000 + buildDays;
				FullVersion = fullTxt;

				ReadDate( split[4] );

				return true;
			}
			else
			{
				Debug.LogError( " -> Error: Resources/version.txt could not be parsed! (using default version 0.0.0.####.####)" );
			}
		}
		else
		{
			Debug.LogError( " -> Error: Resources/version.txt not found! (using default version 0.0.0.####.####)" );
		}
		return false;
	}

	static void ReadDate( string version_days )
	{
		int days = 0;
		if( int.TryParse( version_days, out days ) )
		{
			DateTime creationDate = new DateTime( 2013, 5, 20 );
			creationDate = creationDate.AddDays( days );
			Date = creationDate.ToLongDateString();
		}
		else
		{
			Date = "unknown";
		}
	}
}
