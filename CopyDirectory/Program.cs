/*
 * Enables visual styles and runs frmMain until it closes, handing it the command-line arguments by
 * reference.
 */
using System;
using System.Windows.Forms;

namespace CopyDirectory
{
	static class Program
	{
		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main(string[] aszArgs)
		{
			Application.EnableVisualStyles();
			Application.Run(new frmMain(ref aszArgs));
		}
	}
}
