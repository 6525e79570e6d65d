/*
 * Loads one language's text sheet from Resources, chosen by languagetype, into a dictionary keyed
 * by id, which GetText reads. Loading happens in Awake, so anything that reads the table has to
 * run after it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
public class xmLocalizationManager : MonoBehaviour
{
	public enum LanguageType
	{
		English = 0,
		German,
		French,
		Italian,
		Japanese,
		Chinese,
		Korean
	}
	
	public struct _GameText
	{
		public string	m_Index;
		public string	m_Text;
	}
	
	public  TextAsset textFile;
	
	public static xmLocalizationManager instance;
	
	public LanguageType languagetype;
	
	public Dictionary<string , _GameText> _DataBase = new Dictionary<string, _GameText > ();
	
	void Awake()
	{
		if (instance == null) {
			instance = this;
		}
		
		GetTextData ();
	}
	
	public void GetTextData()
	{
		string		language_postfix = string.Empty;
		string 		textFileName = string.Empty;
		
		// The switch covers every enum member, so false comes back only for values cast from
		// outside the enum. For example, Chinese loads "Texts/chi_sheet".
		if (GetLanguageFilePostfix (languagetype, out language_postfix)) {
			textFileName = "Texts/" + language_postfix + "_sheet";
			Debug.Log (textFileName);
		}
		
		textFile=(TextAsset)Resources.Load(textFileName,typeof(TextAsset));
		
		string line;
		
		StringReader reader=new StringReader(textFile.text);
		
		// Lines before the first one that starts with "[" are skipped. After that, every non-empty
		// line must contain a "]".
		bool   filebegin=false;
		
		while((line=reader.ReadLine())!=null){
			
			if(line.StartsWith("[")){
				filebegin=true;
			}
			
			if(filebegin && line.Length>0){
				
				// For "[title]Hello" the id is "title" and the text is "Hello". Any text after a
				// second "]" is dropped, and a repeated id makes Add throw.
				string[] parts=line.Split(']');
				
				_GameText text = new _GameText();
				text.m_Index = parts[0].Substring(1);
				text.m_Text =  parts[1];
				
				_DataBase.Add(text.m_Index,text);
			}
		}
		reader.Close();
	}
	
	public string GetText(string id)
	{
		// An unknown id throws KeyNotFoundException instead of returning a default.
		return _DataBase[id].m_Text;
	}
	
	private static bool GetLanguageFilePostfix (LanguageType inLanguage, out string outlanguagePostfix)
	{
		switch (inLanguage) {
		case LanguageType.English:
			outlanguagePostfix = "eng";
			return true;
		case LanguageType.German:
			outlanguagePostfix = "ger";
			return true;
		case LanguageType.French:
			outlanguagePostfix = "fre";
			return true;
		case LanguageType.Italian:
			outlanguagePostfix = "ita";
			return true;
		case LanguageType.Japanese:
			outlanguagePostfix = "jpn";
			return true;
		case LanguageType.Chinese:
			outlanguagePostfix = "chi";
			return true;
		case LanguageType.Korean:
			outlanguagePostfix = "kor";
			return true;
		}
		outlanguagePostfix = "eng";
		return false;
	}
}
