using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Keeps the game's save (SaveData) in one XML file under Application.persistentDataPath. The file
/// is written on the first start, when there is none, and read back on later starts.
/// </summary>
public static class UserSaving
{
	private const string SaveFileName = "save.xml";

	private static string _SaveFilePath;

	private static event Action _OnGameSaveLoaded;

	/// <summary>
	/// The save in use; Load fills it.
	/// </summary>
	public static SaveData GameSaveData { get; set; }

	/// <summary>
	/// Reads where the save lives; must run before Load, Save or Delete.
	/// </summary>
	public static void Initialize()
	{
		_SaveFilePath = Path.Combine(Application.persistentDataPath, SaveFileName);
	}

	public static void RegisterOnGameSaveLoaded(Action onGameSaveLoaded)
	{
		_OnGameSaveLoaded += onGameSaveLoaded;
	}

	public static void UnregisterOnGameSaveLoaded(Action onGameSaveLoaded)
	{
		_OnGameSaveLoaded -= onGameSaveLoaded;
	}

	/// <summary>
	/// Loads the save from disk, or, when fresh is set or there is no save yet, starts a new one
	/// and writes it. Then tells the registered listeners.
	/// </summary>
	public static void Load(bool fresh)
	{
		if (fresh || !File.Exists(_SaveFilePath))
		{
			GameSaveData = new SaveData();
			Save();
		}
		else
		{
			XmlSerializer serializer = new XmlSerializer(typeof(SaveData));
			using (StreamReader reader = new StreamReader(_SaveFilePath))
			{
				GameSaveData = (SaveData)serializer.Deserialize(reader);
			}
		}

		if (_OnGameSaveLoaded != null)
		{
			_OnGameSaveLoaded();
		}
	}

	/// <summary>
	/// Writes the current save to disk, replacing the file.
	/// </summary>
	public static void Save()
	{
		Directory.CreateDirectory(Path.GetDirectoryName(_SaveFilePath));

		XmlSerializer serializer = new XmlSerializer(typeof(SaveData));
		using (StreamWriter writer = new StreamWriter(_SaveFilePath))
		{
			serializer.Serialize(writer, GameSaveData);
		}
	}

	/// <summary>
	/// Removes the save file; the data in memory stays until the next Load.
	/// </summary>
	public static void Delete()
	{
		if (File.Exists(_SaveFilePath))
		{
			File.Delete(_SaveFilePath);
		}
	}
}
