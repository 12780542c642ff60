/*
 * Stores int arrays as binary files: a 4-byte count, with -1 for null, followed by each value.
 * Load returns null when the file is missing, when the count is negative, or when the count needs
 * more bytes than the file holds.
 */
using UnityEngine;
using System.IO;

public static class SaveLoad {

	public static int[] unlockedWeapons = new int[20];

	public static void Save(string fileName, int[] data){ 
		// fileName is appended directly to persistentDataPath, so any separator must come from
		// fileName.
		FileStream file = File.Create (Application.persistentDataPath + fileName + ".gd");
		BinaryWriter writer = new BinaryWriter (file);
		if (data == null) {
			writer.Write (-1);
		} else {
			writer.Write (data.Length);
			foreach (int value in data) {
				writer.Write (value);
			}
		}
		writer.Close ();
		Debug.Log ("Saved!");
	}

	public static int[] Load(string fileName){
		if (File.Exists (Application.persistentDataPath + fileName + ".gd")) {
			FileStream file = File.Open (Application.persistentDataPath + fileName + ".gd", FileMode.Open);
			BinaryReader reader = new BinaryReader (file);
			int[] tags = null;
			int count = file.Length >= 4 ? reader.ReadInt32 () : -1;
			if (count >= 0 && count <= (file.Length - 4) / 4) {
				tags = new int[count];
				for (int i = 0; i < count; i++) {
					tags [i] = reader.ReadInt32 ();
				}
			}
			reader.Close ();
			return tags;
		}
		return null;
	}
}
