/*
 * Saves game state with BinaryFormatter into four files under Application.persistentDataPath:
 * player, options, suspend data and clear records. Each load returns null when its file does not
 * exist, and callers cast the result. The suspend data holds the adventure and player data
 * together in one array. ClearSave does nothing when the records were never loaded.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

#pragma warning disable SYSLIB0011	// BinaryFormatter(セーブデータの形式)

//-----------------------------------------------------------------------------
//---											セーブデータ入出力クラス
//-----------------------------------------------------------------------------
public static class SaveClass
{
	public const string C_FILE_PLAYER = "player.dat";		// プレイヤー情報
	public const string C_FILE_OPTION = "option.dat";		// オプション情報
	public const string C_FILE_TEMP = "temp.dat";			// 中断データ(冒険情報)
	public const string C_FILE_CLEAR = "clear.dat";			// ダンジョン踏破記録

	//-----------------------------------------------------------------------------
	//---											プレイヤー情報
	//-----------------------------------------------------------------------------
	public static void DataSave() {
		Save(C_FILE_PLAYER, GameMain.m_PlayerData);
	}

	// 保存済みのプレイヤー情報(無ければnull)
	public static PlayerData DataLoad() {
		return (PlayerData)Load(C_FILE_PLAYER);
	}

	//-----------------------------------------------------------------------------
	//---											オプション情報
	//-----------------------------------------------------------------------------
	public static void OptionSave() {
		Save(C_FILE_OPTION, GameMain.m_OptionData);
	}

	// 保存済みのオプション情報(無ければnull)
	public static object OptionLoad() {
		return Load(C_FILE_OPTION);
	}

	public static void OptionDelete() {
		Delete(C_FILE_OPTION);
	}

	//-----------------------------------------------------------------------------
	//---											中断データ
	//-----------------------------------------------------------------------------
	// 冒険情報とその階の開始時のプレイヤー情報(仲間の共有を保つため1つにまとめる)
	public static void TempSave(AdventureData clsAdvInf) {
		// BinaryFormatter keeps object identity within one Serialize call. Storing both objects in
		// one array means anything they both reference is restored as a single shared object.
		Save(C_FILE_TEMP, new object[] { clsAdvInf, GameMain.m_PlayerData });
	}

	// 保存済みの中断データ({冒険情報, プレイヤー情報}、無ければnull)
	public static object[] TempLoad() {
		// Element 0 is the AdventureData and element 1 is the PlayerData, in the order TempSave
		// writes them.
		return (object[])Load(C_FILE_TEMP);
	}

	public static void TempDelete() {
		Delete(C_FILE_TEMP);
	}

	//-----------------------------------------------------------------------------
	//---											踏破記録
	//-----------------------------------------------------------------------------
	public static void ClearSave() {
		// 読み込んでいなければ変更も無い
		if (ClearData.m_ClearArray == null) {
			return;
		}
		Save(C_FILE_CLEAR, ClearData.m_ClearArray);
	}

	// 保存済みの踏破記録(ClearDataの配列、無ければnull)
	public static ArrayList ClearLoad() {
		return (ArrayList)Load(C_FILE_CLEAR);
	}

	//-----------------------------------------------------------------------------
	//---											ファイル操作
	//-----------------------------------------------------------------------------
	static string GetPath(string strFileName) {
		return Path.Combine(Application.persistentDataPath, strFileName);
	}

	static void Save(string strFileName, object data) {
		BinaryFormatter bf = new BinaryFormatter();
		// FileMode.Create overwrites an existing file or creates a new one, so each save replaces
		// the whole file.
		using (FileStream fs = new FileStream(GetPath(strFileName), FileMode.Create)) {
			bf.Serialize(fs, data);
		}
	}

	static object Load(string strFileName) {
		// A missing file gives null instead of an exception, which callers use to mean no saved
		// data.
		if (!File.Exists(GetPath(strFileName))) {
			return null;
		}
		BinaryFormatter bf = new BinaryFormatter();
		using (FileStream fs = new FileStream(GetPath(strFileName), FileMode.Open, FileAccess.Read)) {
			return bf.Deserialize(fs);
		}
	}

	static void Delete(string strFileName) {
		// Deleting a file that does not exist does nothing.
		if (File.Exists(GetPath(strFileName))) {
			File.Delete(GetPath(strFileName));
		}
	}
}
