/*
 * Entry point: enables visual styles and runs MainForm on a single-threaded apartment thread.
 */
using System;
using System.Windows.Forms;

namespace Zisui
{
	static class Program
	{
		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}
	}
}
