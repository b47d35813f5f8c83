namespace CopyDirectory
{
	/// <summary>
	/// コピー結果の集計（件数とバイト数）
	/// </summary>
	public class CTotalCount
	{
		public ulong MakeDirCount { get; set; }		// 新規作成ディレクトリ数
		public ulong CopyFileCount { get; set; }	// コピーファイル数
		public ulong CopyFileSize { get; set; }		// コピーファイルサイズ
		public ulong UpdateFileCount { get; set; }	// 上書きファイル数
		public ulong UpdateFileSize { get; set; }	// 上書きファイルサイズ
		public ulong DeleteDirCount { get; set; }	// 削除ディレクトリ数
		public ulong DeleteFileCount { get; set; }	// 削除ファイル数
		public ulong DeleteFileSize { get; set; }	// 削除ファイルサイズ
		public ulong ErrorDirCount { get; set; }	// エラーディレクトリ数
		public ulong ErrorFileCount { get; set; }	// エラーファイル数
		public ulong ErrorFileSize { get; set; }	// エラーファイルサイズ
		public ulong SkipFileCount { get; set; }	// スキップファイル数
		public ulong SkipFileSize { get; set; }		// スキップファイルサイズ
	}
}
