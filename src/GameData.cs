using System;
using System.Globalization;
using System.IO;
using IniParser;

public class GameData
{
	private static GameData ms_instance = new GameData();

	public static GameData getInstance()
	{
		return ms_instance;
	}

	// Reads the file anew on each call, so an edit applies on the next frame.
	public float getFloat(string file, string section, string key)
	{
		string value = new FileIniDataParser().ReadFile(Path.Combine(AppContext.BaseDirectory, file))[section][key];
		return float.Parse(value, CultureInfo.InvariantCulture);
	}
}
