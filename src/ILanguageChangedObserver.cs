/// <summary>
/// Implemented by LanguageButtonGUI, which sets its button sprite from the language it is given.
/// </summary>
public interface ILanguageChangedObserver {
	void OnLanguageChanged( Language language );
}
