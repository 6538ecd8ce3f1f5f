using UnityEngine;

/// <summary>
/// EndDialogGUI indexes its sentences by these values, so English must stay 0 and Japanese 1.
/// </summary>
public enum Language {
	English = 0,
	Japanese = 1,
}

public static class LanguageExtensions {

	// 日本語以外は英語
	public static Language ToLanguage( this SystemLanguage systemLanguage ){
		return ( systemLanguage == SystemLanguage.Japanese ) ? Language.Japanese : Language.English;
	}

	// ボイステーブルのシート名、リソースのフォルダ名
	public static string GetIdentifier( this Language language ){
		return ( language == Language.Japanese ) ? "jp" : "en";
	}
}
