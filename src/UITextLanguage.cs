using System.Xml;
using UnityEngine;

[System.Serializable]
public class UITextLanguage : MonoBehaviour
{
	/// <summary>
	/// The text of key in the stored language, else the system language: Korean texts for Korean,
	/// English for any other. An unknown key gives the key itself.
	/// </summary>
	public string GetUIText (string key)
	{
		string language = PlayerPrefs.GetString("language", Application.systemLanguage.ToString());
		TextAsset asset = (TextAsset)Resources.Load(language == "Korean" ? "UITextKorean" : "UITextEnglish");

		XmlDocument doc = new XmlDocument();
		doc.LoadXml(asset.text);
		XmlNode node = doc.SelectSingleNode("texts/text[@key='" + key + "']");

		return node == null ? key : node.InnerText;
	}
}
