namespace CopyDirectory
{
	/// <summary>
	/// 表示の抑制モード（コマンドライン /Q0～/Q4）
	/// MODE0 shows every status line; the copy code lowers MODE1 to MODE0 for the lines that are
	/// to show in it.
	/// </summary>
	public enum EQuietMode
	{
		MODE0 = 0,
		MODE1,
		MODE2,
		MODE3,
		MODE4,
	};

	/// <summary>
	/// コマンドラインからの自動実行モード
	/// </summary>
	public enum EAutoMode
	{
		COPYALL = 1,			// 選択されたコピーセットをコピー（/A /C）
		COPYALLETERNATION = 2,	// キーワードのコピーセットをコピー（/A /C /K）
	};

	/// <summary>
	/// コピー終了後の処理（コマンドライン /S1～/S5）
	/// </summary>
	public enum EAfterCopy
	{
		SHUTDOWN = 1,	// シャットダウン
		REBOOT,			// 再起動
		LOGOUT,			// ログアウト
		SUSPEND,		// スタンバイ
		HIBERNATE = 5,	// 休止
	};

	/// <summary>
	/// コピー方法（コマンドライン /M1 /M2）
	/// </summary>
	public enum ECopyMethod
	{
		NORMAL = 0,		// コピー方法１
		TEST = 1,		// コピー方法２（テストモードが使える）
	};
}
