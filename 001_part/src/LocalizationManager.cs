/*
 * Loads the UI text for one language from a JSON file in StreamingAssets into a key-to-text
 * dictionary that LocalizedText components query. The choice is made once, on the first frame
 * after Saver is ready: a language name saved in PlayerPrefs wins, otherwise the Steam client
 * language is mapped to the enum. SetLanguage saves a new choice and reloads only when it differs.
 * The first instance persists across scenes, and the object is destroyed when Steam is not
 * initialized.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;
using System;
using Steamworks;


[Serializable]
public class LocalizationItem
{
	public string key;
	public string value;
}

[Serializable]
public class LocalizationData
{
	public LocalizationItem[] items;
}

public class LocalizationManager : MonoBehaviour {

	public static LocalizationManager instance;

	/// <summary>
	/// Member names double as the strings stored in PlayerPrefs and passed to SetLanguage, since
	/// both are read back with Enum.Parse, which is case-sensitive and throws on an unknown name.
	/// </summary>
	public enum Language{english, polish, german, french, spanish, chinese, russian, italian, japanese, portuguese}
	public Language language;

	[Header("JSON file names")]
	public string english;
	public string polish;
	public string german;
	public string french;
	public string spanish;
	public string chinese;
	public string russian;
	public string italian;
	public string japanese;
	public string portuguese;

	[Header("Settings toggles")]
	public Toggle toggleEnglish;
	public Toggle toggleGerman;
	public Toggle togglePolish;
	public Toggle toggleFrench;
	public Toggle toggleSpanish;
	public Toggle toggleChinese;
	public Toggle toggleJapanese;
	public Toggle toggleItalian;
	public Toggle toggleRussian;
	public Toggle togglePortuguese;
	public LocalizedText languagePanelInformation;
	private Toggle currentlySelectedToggle;

	private Dictionary <string, string> localizedText;
	[HideInInspector]
	public bool isReady;

	private bool isLoaded;
	private string languageSetByUser;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
		else if (instance != this) {
			Destroy (gameObject);
		}
		DontDestroyOnLoad (gameObject);
	}

	void Start(){

		if(!SteamManager.Initialized) {
			Destroy(gameObject);
		}
		languageSetByUser = PlayerPrefs.GetString("language");
		print("uzytkownik mial ustawiony jezyk: " + languageSetByUser);
		print("jezyk steama: " + SteamUtils.GetSteamUILanguage());
	}

	void Update(){
		if(!isLoaded && Saver.Instance.isReady){
			isLoaded = true;

			// With no language saved, the Steam language decides.
			if(languageSetByUser.Length == 0){
				CheckLanguage();
			}
			else{
				language = (Language)Enum.Parse(typeof(Language), languageSetByUser);
			}
			LoadLanguage();
			SetToggles();
		}
	}
	
	void CheckLanguage(){

		// Steam reports Simplified Chinese as "schinese" and Brazilian Portuguese as "brazilian";
		// any unlisted language falls back to English.
		switch(SteamUtils.GetSteamUILanguage()) {
		case "english":
			language = Language.english;
			break;
		case "polish":
			language = Language.polish;
			break;
		case "german":
			language = Language.german;
			break;
		case "french":
			language = Language.french;
			break;
		case "spanish":
			language = Language.spanish;
			break;
		case "schinese":
			language = Language.chinese;
			break;
		case "russian":
			language = Language.russian;
			break;
		case "japanese":
			language = Language.japanese;
			break;
		case "italian":
			language = Language.italian;
			break;
		case "brazilian":
			language = Language.portuguese;
			break;
		default:
			language = Language.english;
			break;
		}
	}

	void LoadLanguage(){
		print ("laduje jezyk: " + language);
		switch (language) {
		case Language.english:
			LoadLocalizedText(english);
			break;
		case Language.polish:
			LoadLocalizedText(polish);
			break;
		case Language.german:
			LoadLocalizedText(german);
			break;
		case Language.french:
			LoadLocalizedText(french);
			break;
		case Language.spanish:
			LoadLocalizedText(spanish);
			break;
		case Language.chinese:
			LoadLocalizedText(chinese);
			break;
		case Language.russian:
			LoadLocalizedText(russian);
			break;
		case Language.portuguese:
			LoadLocalizedText(portuguese);
			break;
		default:
			LoadLocalizedText(english);
			break;
		}
	}

	public void LoadLocalizedText(string fileName){

		// A fresh dictionary replaces the old one on every load, so no keys carry over between
		// languages; a repeated key in the file makes Dictionary.Add throw.
		localizedText = new Dictionary<string, string>();
		string filePath = Path.Combine(Application.streamingAssetsPath, fileName);
		if(File.Exists(filePath)){
			string dataAsJson = File.ReadAllText(filePath);
			LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(dataAsJson);

			for (int i = 0; i < loadedData.items.Length; i++) {
				localizedText.Add (loadedData.items[i].key, loadedData.items[i].value);
			}
			print("dane z jezykow wczytane i jest ich: " + localizedText.Count);
		}
		else{
			Debug.LogError("nie mozna znalezc pliku");
		}
		isReady = true;
	}

	void SetToggles(){

		// Flips the isOn state of the toggle matching the loaded language.
		switch(language){
		case Language.english:
			toggleEnglish.isOn = !toggleEnglish.isOn;
			break;
		case Language.polish:
			togglePolish.isOn = !togglePolish.isOn;
			break;
		case Language.german:
			toggleGerman.isOn = !toggleGerman.isOn;
			break;
		case Language.french:
			toggleFrench.isOn = !toggleFrench.isOn;
			break;
		case Language.spanish:
			toggleSpanish.isOn = !toggleSpanish.isOn;
			break;
		case Language.chinese:
			toggleChinese.isOn = !toggleChinese.isOn;
			break;
		case Language.russian:
			toggleRussian.isOn = !toggleRussian.isOn;
			break;
		case Language.italian:
			toggleItalian.isOn = !toggleItalian.isOn;
			break;
		case Language.japanese:
			toggleJapanese.isOn = !toggleJapanese.isOn;
			break;
		case Language.portuguese:
			togglePortuguese.isOn = !togglePortuguese.isOn;
			break;
		}
	}

	public void SetLanguage(string _language){

		PlayerPrefs.SetString("language", _language);

		Language previousLanguage = language;
		language = (Language)Enum.Parse(typeof(Language), _language);
		// Reloads the text and refreshes the language panel's own label only when the language
		// actually changes.
		if(language != previousLanguage){
			LoadLanguage();
			languagePanelInformation.LoadText();
		}
	}

	/// <summary>
	/// Returns null for an unknown key, which LocalizedText treats as leaving the text unchanged.
	/// </summary>
	public string GetLocalizedValue(string key){

		string result = null;

		if(localizedText.ContainsKey(key)){
			result = localizedText[key];
		}
		return result;
	}


}
