/*
 * Holds configuration set on a ScriptableObject asset: per-platform release and debug URLs,
 * main-story sizes and default counts, and wait times for conversation, head tracking and the
 * continue GUI. The default counts are the fallbacks for the PlayerPrefs count getters, and
 * MainTalkSequenceSize sets the length of the shuffled main-talk list.
 */
using UnityEngine;

public partial class GlobalSettings :  ScriptableObject {

	//	アセットバンドル

	[SerializeField][Header("アセットバンドル")]
	public string AssetBundleURLReleaseiOS;
	public string AssetBundleURLReleaseAndroid;
	public string AssetBundleURLDebugiOS;
	public string AssetBundleURLDebugAndroid;

	//バージョンテキスト


	[SerializeField][Header("ヴァージョンテキスト")]
	public string VersionURLReleaseiOS;
	public string VersionURLReleaseAndroid;
	public string VersionURLDebugiOS;
	public string VersionURLDebugAndroid;

	//	メインストーリー
	[SerializeField][Header("メインストーリー関連")]
	public int MainTalkSequenceSize;
	public int MainTalkCountDefault;
	public int BreathCountDefault;
	public int ExtraCountDefault;
	public int PickingCountDefault;


	//	会話関連
	[SerializeField][Header("同ポーズで次の会話に行くまでの間")]
	public float AwakeSeq2NextVoiceWaitTime;
	public float AwakeSeq5NextVoiceWaitTime;
	public float NoUpNextVoiceWaitTime;
	public float NoMoveNextVoiceWaitTime;
	public float ContinueNextVoiceWaitTime;

	//	ヘッドトラッキング
	[SerializeField][Header("ヘッドトラッキング関連")]
	public float HeadMoveSpanTime;

	//	コンティニューGUI
	[SerializeField][Header("コンティニュー GUI関連")]
	public float ContinueCircleWaitTime;
	public float OneMoreRestarttTime;
}
