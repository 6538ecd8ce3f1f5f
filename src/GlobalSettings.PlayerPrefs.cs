/*
 * Stores user-adjustable counts, flags, version markers, the language and the main-talk order in
 * PlayerPrefs under fixed keys. Count getters are instance methods because their fallback comes
 * from the defaults serialized on the asset. The main-talk part keeps a shuffled comma-separated
 * list of 1 to MainTalkSequenceSize plus a position in it. ResetMainTalkSequence creates both,
 * GetMainTalkSequenceNo reads the entry at the position, and Update and Round move the position.
 */
using UnityEngine;
using System.Linq;


public partial class GlobalSettings : ScriptableObject {

	//	変更可能なもの
	private const string PPKEY_MAINTALK_COUNT = "PPKEY_MAINTALKCOUNT";
	private const string PPKEY_EXTRA_COUNT = "PPKEY_EXTRA_COUNT";
	/// <summary>
	/// The stored key string differs from the constant's name, and values already saved under it
	/// would be lost if it changed.
	/// </summary>
	private const string PPKEY_BREATH_COUNT= "PPKEY_BREAT_COUNT";
	private const string PPKEY_PICK_COUNT = "PPKEY_PICK_COUNT";

	//	取得のみ

	private const string PPKEY_DEBUG_VIEW= "PPKEY_DEBUG_VIEW";
	private const string PPKEY_VR_MODE= "PPKEY_VR_MODE";
	private const string PPKEY_DATEVERSION= "PPKEY_DATEVERSION";

	private const string PPKEY_ASSET_BUNDLE_VERSION = "PPKEY_ASSET_BUNDLE_VERSION";

	private const string PPKEY_LANGUAGE_SETTING = "PPKEY_LANGUAGE_SETTING";

	//	セーブ
	public const string PPKEY_LAST_MAINTALK_SEQ_NO = "PPKEY_LAST_MAINTALK_SEQ_NO";
	public const string PPKEY_LAST_MAINTALK_LIST = "PPKEY_LAST_MAINTALK_LIST";

	/// <summary>
	/// Returns the saved value, or this asset's MainTalkCountDefault when nothing has been saved.
	/// </summary>
	public int GetMainTalkCountMax(){
		return PlayerPrefs.GetInt ( PPKEY_MAINTALK_COUNT ,  MainTalkCountDefault);
	}
	public static void SetMainTalkCountMax( int value ){
		PlayerPrefs.SetInt ( PPKEY_MAINTALK_COUNT , value);
	}

	public int GetExtraCountMax(){
		return PlayerPrefs.GetInt ( PPKEY_EXTRA_COUNT ,  ExtraCountDefault);
	}
	public static void SetExtraCountMax( int value ){
		PlayerPrefs.SetInt ( PPKEY_EXTRA_COUNT , value);
	}	

	public int GetBreathCountMax(){
		return PlayerPrefs.GetInt ( PPKEY_BREATH_COUNT ,  BreathCountDefault);
	}
	public static void SetBreathCountMax( int value ){
		PlayerPrefs.SetInt ( PPKEY_BREATH_COUNT , value);
	}
	public int GetPickCountMax(){
		return PlayerPrefs.GetInt ( PPKEY_PICK_COUNT ,  PickingCountDefault);
	}
	public static void SetPickCountMax( int value ){
		PlayerPrefs.SetInt ( PPKEY_PICK_COUNT , value);
	}




	/// <summary>
	/// An unset key means off, whereas VR mode below is on when unset.
	/// </summary>
	public static bool GetDebugView(){
		return PlayerPrefs.GetInt ( PPKEY_DEBUG_VIEW ,  0) != 0;
	}
	public static void SetDebugView(bool value) {
		PlayerPrefs.SetInt ( PPKEY_DEBUG_VIEW ,  value ? 1 : 0);
	}
	public static bool GetVRMode(){
		return PlayerPrefs.GetInt ( PPKEY_VR_MODE ,  1) != 0;
	}
	public static void SetVRMode(bool value) {
		PlayerPrefs.SetInt ( PPKEY_VR_MODE ,  value ? 1 : 0);
	}

	/// <summary>
	/// Returns "-1" when no date version has been stored.
	/// </summary>
	public static string GetDateVersion(){
		return PlayerPrefs.GetString ( PPKEY_DATEVERSION , "-1");
	}
	public static void SetDateVersion(string dateversion){
		PlayerPrefs.SetString ( PPKEY_DATEVERSION ,  dateversion);
	}

	//----------------------------

	/// <summary>
	/// アセットバンドルバージョン取得
	/// </summary>
	/// <returns>The asset bundle version.</returns>
	public static int GetAssetBundleVersion(){
		return PlayerPrefs.GetInt ( PPKEY_ASSET_BUNDLE_VERSION ,  0);
	}
	/// <summary>
	/// アセットバンドルバージョン セット
	/// </summary>
	public static void IncrementAssetBundleVersion(){
		// Starts from 0 when unset, so the first increment stores 1.
		int v = GetAssetBundleVersion ();
		PlayerPrefs.SetInt ( PPKEY_ASSET_BUNDLE_VERSION ,  v+1);
	}

	//--------------------

	/// <summary>
	/// 言語設定を取得。初回は端末を読む
	/// </summary>
	/// <returns>The language.</returns>
	public static Language GetLanguage() {
		// The device language is only the fallback. Once SetLanguage has stored a value, that
		// value is returned on every call.
		Language language = Application.systemLanguage.ToLanguage ();
		return ( Language )PlayerPrefs.GetInt ( PPKEY_LANGUAGE_SETTING ,  (int) language);

	}

	public static void SetLanguage( Language newLanguage) {
		PlayerPrefs.SetInt ( PPKEY_LANGUAGE_SETTING ,  (int)newLanguage);
	}

	public static bool IsJapanese {
		get {
			return GetLanguage() == Language.Japanese;
		}
	}


	//-----------------------------------



	private static void ShuffleList(int[] deck) {
		// Each slot is swapped with a random slot anywhere in the array, because the int overload
		// of Random.Range excludes the upper bound. The array therefore stays a permutation of its
		// input.
		for ( int i = 0; i < deck.Length; i++) {  
			int temp = deck[i];
			int randomIndex = UnityEngine.Random.Range (0, deck.Length);
			deck[i] = deck[randomIndex];
			deck[randomIndex] = temp;
		}
	}
	
	public static int GetMainTalkSequenceNo( GlobalSettings gd ){
		// A missing position key means no list exists yet, so a fresh shuffled list is built with
		// the position at 0.
		if (!PlayerPrefs.HasKey (PPKEY_LAST_MAINTALK_SEQ_NO)) {
			ResetMainTalkSequence (gd);
			Debug.LogWarning ("<color=red><b>GetMainTalkSequenceNo Init.</color></b>");
		}
		string listData = PlayerPrefs.GetString ( PPKEY_LAST_MAINTALK_LIST );
		// Parses the list ResetMainTalkSequence wrote. For example, "3,1,2" at position 1 returns
		// 1.
		int[] list = listData.Split ( new char[]{ ',' }).Select ((string s) => {
			return int.Parse( s );
		}).ToArray();

		int index = PlayerPrefs.GetInt ( PPKEY_LAST_MAINTALK_SEQ_NO );
		Debug.LogWarning ("<color=red>GetMainTalkSequenceNo list ={" + listData +"} index=" + index + ", " +list [index] + "</color>");
		return list [index];
	}
	public static void UpdateMainTalkSequenceIndex( GlobalSettings gd ){
		int maxSize = gd.MainTalkSequenceSize;
		// Moves the position forward by one. When it reaches MainTalkSequenceSize, the list is
		// reshuffled and the position goes back to 0. For example, with size 3 the position runs
		// 0, 1, 2, then resets.
		int index = PlayerPrefs.GetInt ( PPKEY_LAST_MAINTALK_SEQ_NO );
		index++;
		if (index >= maxSize) {
			Debug.LogWarning ("<color=red><b>UpdateMainTalkSequenceIndex Init.</color></b>");
			ResetMainTalkSequence (gd);
		} else {
			Debug.LogWarning ("<color=blue>UpdateMainTalkSequenceIndex index=" + index +"</color>");
			PlayerPrefs.SetInt ( PPKEY_LAST_MAINTALK_SEQ_NO , index);
		}
	}

	public static void RoundMainTalkSequenceIndex( GlobalSettings gd ){
		// Uses integer division to truncate the position down to a multiple of the main-talk
		// count. For example, position 7 with count 3 gives 7/3=2, then 2*3=6.
		int index = PlayerPrefs.GetInt ( PPKEY_LAST_MAINTALK_SEQ_NO );
		int modNum = gd.GetMainTalkCountMax();
		index /= modNum;
		index *= modNum;
		PlayerPrefs.SetInt ( PPKEY_LAST_MAINTALK_SEQ_NO , index);

		Debug.LogWarning ("<color=red>RoundMainTalkSequenceIndex Index=" + index +"</color>");
	}



	public static void ResetMainTalkSequence( GlobalSettings gd ){
		int maxSize = gd.MainTalkSequenceSize;
		// Values are 1-based, so size 4 yields a permutation of 1, 2, 3 and 4.
		int[] x = new int[ maxSize ];
		for (int i = 0; i < x.Length; i++) {
			x[i] = i+1;
		}
		ShuffleList ( x );
		string[] strTemp = x.Select(( int i )=>{
			return i.ToString();
		}).ToArray();
		string resultText = string.Join( "," , strTemp);
		Debug.LogWarning ("<color=green>ShuffleList :" + resultText + "</color>");
		PlayerPrefs.SetString ( PPKEY_LAST_MAINTALK_LIST , resultText );
		PlayerPrefs.SetInt ( PPKEY_LAST_MAINTALK_SEQ_NO , 0);
	}
}
