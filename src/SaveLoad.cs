/*
 * Stores the best score and the sound flag in a small binary file: an int32 record, then a bool.
 * InitPath picks the file path from GameManager.current_platform. BinaryLoad reads the file,
 * creating it first if missing, into GameManager.record and soundEnabled. BinarySave copies those
 * values back and rewrites the file. For platform 1, BinaryLoad, BinaryCreateNew and BinarySave
 * return early, so no file is read or written. The static fields data_save and temp_sound carry
 * values between these calls.
 */
using UnityEngine;
using System.IO;
using System;

public class SaveLoad {
	
	public static int data_save;
	private static int temp_data_save;
	public static bool temp_sound;

	public static string file_name = null;
	
	static void initData() {
	}
	
	public static void InitPath () {
		Debug.Log ("...Init Path");
		string name = "/gamedata.unity";
		file_name = Application.dataPath;
		
		if (GameManager.current_platform == 1) {
			file_name = Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData) + name;
		} else if (GameManager.current_platform == 2) {
			file_name += name;
			Debug.Log ("......Path PC:" + file_name);
		} else if (GameManager.current_platform == 3) {	
			// Drops the last 5 characters and then the last path segment before adding Documents.
			// For example, "/x/y/Game.app/Data" becomes "/x/y/Game.app", then
			// "/x/y/Documents/gamedata.unity".
			file_name = file_name.Substring (0, file_name.Length - 5);
			file_name = file_name.Substring (0, file_name.LastIndexOf ('/')) + "/Documents" + name;		
		} else if (GameManager.current_platform == 4){ //android
			file_name = Application.persistentDataPath + name;
		}
	}
	
	//сохранение данных
	public static void Save() {		
		
		Debug.Log ("...Saveing");
		// File.Create makes a new file or truncates an existing one, so each Save rewrites the
		// whole file.
		BinaryWriter bw = new BinaryWriter (File.Create (file_name));
		Debug.Log ("New File create!");
		
		if(temp_data_save < data_save) {	//не дает сохранить результату хуже, чем  был когда то	
			bw.Write (data_save);
		} else {
			bw.Write (temp_data_save);
		}
		
		bw.Write (temp_sound);					
		bw.Close ();
	}	
	
	//загрузка данных
	public static void Load () {
		
		InitPath ();
		// A missing file is created with record 0 and the current sound setting, and BinaryLoad
		// then copies those values into GameManager.
		if (File.Exists (file_name) == false) {
			BinaryCreateNew ();		
			Debug.Log ("...File not Exists!");
			
		} else {		
			
			initData ();
			
			BinaryReader br = new BinaryReader (File.Open (file_name, FileMode.Open));
			
			// The read order must match Save's write order: int32 first, then bool.
			data_save = br.ReadInt32 ();
			temp_sound = br.ReadBoolean ();
			br.Close ();			
		}
	}
	
	//создание файла сохранения
	public static void BinaryCreateNew () {
		
		Debug.Log ("Binary New...");
		if(GameManager.current_platform == 1) {
			return;
		}
		
		if(File.Exists(file_name) == false) {

			Debug.Log ("File not find!");
			data_save = 0;			
			temp_sound = GameManager.soundEnabled;
			Save ();
		}
	}
	
	//чтение из файла сохранения
	public static void BinaryLoad () {
		
		Debug.Log ("Binary Load 1...");
		if(GameManager.current_platform == 1) {
			return;
		}
		
		Debug.Log ("Binary Load 2...");
		Load ();
		Debug.Log ("Binary Load 3...");
		
		GameManager.record = data_save;
		GameManager.soundEnabled = temp_sound;
	}

	//запись в файл сохранения
	public static void BinarySave () {

		Debug.Log ("Binary Save...");
		// Platform and path are worked out again on every save, so saving does not depend on
		// BinaryLoad having run.
		GameManager.current_platform = GameManager.GetPlatform ();					
		InitPath ();
		initData ();
	
		// BinaryCreateNew writes only when the file is missing, so a 0 here just checks for a
		// deleted file.
		if (data_save == 0) {	
			BinaryCreateNew ();	//если файл сохранения был удален		
		} 
		
		if(GameManager.current_platform == 1) {
			return;			
		}

		// The file gets whatever GameManager holds now, after the comparison in Save.
		data_save = GameManager.record;
		temp_sound = GameManager.soundEnabled;
		
		Save ();
	}	
}
