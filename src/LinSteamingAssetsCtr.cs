/*
 * Stores, loads and locates per-user save data and bundled text files. Saves are plain JSON files
 * under the persistent data folder, named after PELROBEXUserInfoModel.userName, so the user name
 * must be set before any save or load. getJsonWith_CunDang returns a fixed marker object instead
 * of an empty result when no save exists. GetTextForStreamingAssets reads any path through WWW and
 * blocks until it finishes.
 */
using UnityEngine;
using System;
using System.IO;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LinSteamingAssetsCtr : MonoBehaviour {
	void Start () {
		
	}
	void Update () {
		
	}
	static string androidCunDangKey = "androidCunDangKey";
	public static string getAndoidCunDangKey(){

		// Joins the fixed key and the current user name with an underscore, e.g. user "abc" gives
		// "androidCunDangKey_abc", so each user gets their own key.
		return androidCunDangKey + "_" + PELROBEXUserInfoModel.userName;
	}
	public static void saveJson_CunDang(string fileName , string jsonStr){
		string savePath= Application.persistentDataPath;
		Debug.LogError("savePath = " +savePath);
		// Writes to GetSavePath, not to fileName; File.CreateText creates the file or truncates an
		// existing one, so each save replaces the whole previous save.
		StreamWriter sw = File.CreateText (GetSavePath());
		sw.Write(jsonStr);
		sw.Close ();
	}
	public static string GetSavePath(){
		return Application.persistentDataPath + "/" + PELROBEXUserInfoModel.userName + ".json";
	}
	public static string getJsonWith_CunDang(string fileName){
		// Null, empty, or exactly ".json" (a name with no base part) returns null before any disk
		// access.
		if(fileName == null || fileName.Length == 0 || fileName.CompareTo(".json") == 0 ){
			Debug.LogError("fileName == null");
			return null;
		}
		string jsonStr = "";
		string savePath= GetSavePath ();
		Debug.LogError("savePath = " +savePath);
		if (File.Exists (savePath)) {
			jsonStr = File.ReadAllText (GetSavePath ());
		}
		Debug.LogError ("jsonStr = " + jsonStr);
		if (jsonStr == null || jsonStr.Length == 0) {
			Debug.LogError ("存档不存在");
			// A missing or empty save file yields the marker object {"no":"1"} instead of an empty
			// string, so callers can always parse the result as JSON.
			return "{\"no\":\"1\"}";
		}
		return jsonStr;
	}
	public static string GetTextForStreamingAssets(string path)
	{

		string jarPath = path;
		var loadjson = new WWW(jarPath);
		// Spins on the calling thread until the request completes, so the text is ready on return;
		// on error the result is an empty string, not null.
		while (!loadjson.isDone) { }
		if (loadjson.error != null)
		{
			Debug.LogError("error : " + jarPath);
			Debug.LogError("www.error = " +loadjson.error);
			return "";
		}
		return loadjson.text;//调用这种方法可以获取到文件中的内容
	}
	public static string getCunDangFloderPath(string fileName){
		return getStreamingAssetsPath () + "/CunDang/"+fileName;
	}
	public static string getStreamingAssetsPath(){
		string loadPath = string.Empty;
		// The Windows editor reads from Assets/Raw, Android from the persistent data folder, and
		// every other platform from the StreamingAssets folder under the data path.
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			//程序Asset路径
			loadPath = Application.dataPath + "/Raw";

		} else if (Application.platform  == RuntimePlatform.Android) {
			//内部文件
			loadPath =Application.persistentDataPath;
		} else {
			loadPath = Application.dataPath + "/StreamingAssets";
		}
		return loadPath;


	}
}
