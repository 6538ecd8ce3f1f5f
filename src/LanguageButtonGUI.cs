using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The language button's image shows the language in force.
/// </summary>
[RequireComponent(typeof(Image))]
public class LanguageButtonGUI : MonoBehaviour , ILanguageChangedObserver {

	[SerializeField]
	private Sprite japaneseImage;

	[SerializeField]
	private Sprite englishImage;

	void Start () {
		OnLanguageChanged(GlobalSettings.GetLanguage());
	}

	public void OnLanguageChanged(Language language)
	{
		GetComponent<Image>().sprite = (language == Language.Japanese) ? japaneseImage : englishImage;
	}
}
