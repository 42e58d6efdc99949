/*
 * Loads one language's string table from a CSV read by CSVReader and answers lookups by key. Awake
 * maps the device language to the Language enum, and that value indexes s_languageNames to pick
 * the file under TextDatabase. The parsed rows sit in the static data field, and GetString reads a
 * row's "local" column after a case-insensitive scan of the "string" column. A missing key or
 * column comes back as the text UNKNOWN rather than null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine.UI;


/// <summary>
/// This class holds the Key value pairs of our databases
/// </summary>
[System.Serializable]
public class LocalizedTextDatabase
{
	/// <summary>
	/// Null until ParseCsv runs; GetColumn and FindKeyIndex read it without a check, so ParseCsv
	/// must come first.
	/// </summary>
	List<Dictionary<string,object>> data;

	public void ParseCsv(string aFile)
	{
		data = CSVReader.Read(aFile);
	}

	public string GetColumn(string aKey, string aColumnName )
	{
		string returnValue = "UNKNOWN";

		int keyIndex = FindKeyIndex( aKey );
		if( keyIndex >= 0 )
		{
			if( data[keyIndex].ContainsKey( aColumnName ) )
			{
				return (string)data[keyIndex][aColumnName];
			}
		}

		return returnValue;
	}
	/// <summary>
	/// Finds the row whose "string" column matches the key, ignoring case
	/// </summary>
	private int FindKeyIndex(string aKey)
	{
		// Linear scan, so each lookup is one pass over all rows; with duplicate keys the first row
		// wins.
		for( int i = 0; i < data.Count; ++i )
		{
			if( data[i].ContainsKey( "string" ) )
			{
				if( string.Compare( aKey, (string)data[i]["string"], true ) == 0 ) 
				{
					return i;				
				}
			}
		}

		return -1;
	}



}

/// <summary>
/// Loads the localized text database for the device language and gives access to its strings.
/// </summary>
public class LocalizedTextManager : MonoBehaviour
{
	public static LocalizedTextDatabase data;
	static private LocalizedTextManager	s_instance = null;
	public enum Language
	{
		ENGLISH = 0,
		GERMAN,
		FRENCH,
		ITALIAN,
		RUSSIAN,
		POLISH,
		JAPANESE,

		UNKNOWN
	}

	Language myLanguageIndex;

	void Awake()
	{
		// Each Awake overwrites the instance and replaces data, so the most recently woken manager
		// owns the table.
		s_instance = this;

		data = new LocalizedTextDatabase();

		switch(Application.systemLanguage)
		{
		case SystemLanguage.German: myLanguageIndex = LocalizedTextManager.Language.GERMAN; break;
		case SystemLanguage.French: myLanguageIndex = LocalizedTextManager.Language.FRENCH; break;
		case SystemLanguage.Italian: myLanguageIndex = LocalizedTextManager.Language.ITALIAN; break;
		case SystemLanguage.Polish: myLanguageIndex = LocalizedTextManager.Language.POLISH; break;
		case SystemLanguage.Russian: myLanguageIndex = LocalizedTextManager.Language.RUSSIAN; break;
		case SystemLanguage.Japanese: myLanguageIndex = LocalizedTextManager.Language.JAPANESE; break;
		case SystemLanguage.English:
		default: myLanguageIndex = LocalizedTextManager.Language.ENGLISH; break;
		}

		LoadSerializedDatabase();
	}

	/// <summary>
	/// The order must match the Language enum, because the enum value is the index; UNKNOWN has no
	/// entry here.
	/// </summary>
	private static readonly string[] s_languageNames = {
		"English",
		"German",
		"French",
		"Italian",
		"Russian",
		"Polish",
		"Japanese"
	};

	public static void LoadSerializedDatabase()
	{
		if (SaveData.isUpdatedVersion)
		{
			// 7 is the number of names above; the .lang files in persistent storage are deleted
			// only when SaveData reports an updated version.
			for (int i = 0; i < 7; ++i)
			{
				if( File.Exists( Application.persistentDataPath + "/" + s_languageNames[i] + ".lang" ) )
				{
					File.Delete(Application.persistentDataPath + "/" + s_languageNames[i] + ".lang");
				}
			}
		}

		data.ParseCsv("TextDatabase/" + s_languageNames[(int)s_instance.myLanguageIndex] );
	}

	/// <summary>
	/// Static access
	/// </summary>
	public static LocalizedTextManager Instance()
	{
		return s_instance;
	}

	//set specific language
	public void setLanguage(Language aLanguage)
	{
		// Stores the choice only; the strings change once LoadSerializedDatabase runs again.
		myLanguageIndex = aLanguage;
	}

	public Language getLanguage()
	{
		return myLanguageIndex;
	}

	/// <summary>
	/// Access to the language files here.
	/// aKey is the localization key i.e. PlayButton
	/// </summary>
	public string GetString(string aKey)
	{
		//this returns the "local" column of the key as marked in the csv
		return data.GetColumn(aKey, "local" ); 
	}




}
