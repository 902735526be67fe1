using UnityEngine;

[System.Serializable]
public class appConfig : MonoBehaviour
{
	// The ranking server's base address; the request paths are added to it.
	public string serverURL = "http://203.0.113.10/MCSNS/";

	private variables variables;
	private UITextLanguage UITextLanguage;

	void Awake ()
	{
		variables = GameObject.FindWithTag("variables").GetComponent("variables") as variables;
		UITextLanguage = GetComponent("UITextLanguage") as UITextLanguage;
	}

	public string GetServerURL ()
	{
		return serverURL;
	}

	public string GetUserDeviceId ()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}

	/// <summary>
	/// The UI text of the present category, such as "category5".
	/// </summary>
	public string GetCategoryName ()
	{
		return UITextLanguage.GetUIText("category" + variables.PresentCategoryNum());
	}
}
