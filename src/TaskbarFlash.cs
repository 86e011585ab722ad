/*
 * Draws attention to a window that is not in the foreground by flashing its taskbar button through
 * the Win32 FlashWindowEx call.
 */
using System;
using System.Runtime.InteropServices;

namespace Zisui
{
	public class TaskbarFlash
	{
		// FlashWindowEx 関連
		// dll を使用するため、ウィンドウズ以外の環境での移植の場合はなんとかしてください
		[StructLayout(LayoutKind.Sequential)]
		private struct FLASHWINFO
		{
			public UInt32 cbSize;
			public IntPtr hwnd;
			public UInt32 dwFlags;
			public UInt32 uCount;
			public UInt32 dwTimeout;
		}
		
		private const UInt32 FLASHW_STOP = 0;
		private const UInt32 FLASHW_CAPTION = 1;
		private const UInt32 FLASHW_TRAY = 2;
		private const UInt32 FLASHW_ALL = 3;
		private const UInt32 FLASHW_TIMER = 4;
		private const UInt32 FLASHW_TIMERNOFG = 12;
		
		[DllImport("user32.dll")]
		private static extern int FlashWindowEx(ref FLASHWINFO pwfi);

		[DllImport("user32.dll")]
		private static extern IntPtr GetForegroundWindow();

		public static void Flash(IntPtr handle)
		{
			if (GetForegroundWindow() != handle)
			{
				FLASHWINFO info = new FLASHWINFO();
				// FlashWindowEx requires cbSize to hold the size of the marshalled structure.
				info.cbSize = (UInt32)Marshal.SizeOf(info);
				info.hwnd = handle;
				// TIMERNOFG keeps flashing until the window comes to the foreground, and a timeout
				// of 0 uses the default blink rate.
				info.dwFlags = FLASHW_TRAY | FLASHW_TIMERNOFG;
				info.uCount = 1;
				info.dwTimeout = 0;

				FlashWindowEx(ref info);
			}
		}
	}
}
