/*
 * Defines the shared enums, the callback delegates and the COM interop declarations for the
 * Windows shell taskbar list. ConvertState, GrayScale, ReductionType, ReductAlgorithm, Rotate and
 * SaveFormat carry no explicit values, so each member's integer is its position from 0. Any code
 * that stores or compares those integers depends on the declaration order. ITaskbarList,
 * ITaskbarList2 and ITaskbarList3 each extend the one before it. TaskbarListClass is the creatable
 * COM object that implements all three. The shell expects HrInit to be called on that object
 * before any of its other methods.
 */
using System;

namespace Zisui {
	/// <summary>処理段階</summary>
	public enum ConvertState {
		/// <summary>
		/// The members have implicit values 0 to 5 in declaration order. Inserting or moving one
		/// shifts the integer of every member after it.
		/// </summary>
		Sharpness,  // 鮮鋭化
		Reduction,  // 縮小
		Contrast,   // コントラスト
		
		/// <summary>
		/// The three members here continue the numbering after Contrast, as 3, 4 and 5.
		/// </summary>
		Finish,     // 終了
		Save,       // 保存
		CompressJpeg // JPEG圧縮
	}
	
	/// <summary>モノクロ化</summary>
	public enum GrayScale {
		/// <summary>モノクロ変換を禁止</summary>
		None,
		/// <summary>もともとモノクロの場合はモノクロとして処理</summary>
		GrayOnly,
		/// <summary>常に変換する</summary>
		Always
	}
	
	/// <summary>縮小方法</summary>
	public enum ReductionType {
		/// <summary>横幅</summary>
		Horizon,
		/// <summary>縦幅</summary>
		Vertical,
		/// <summary>割合</summary>
		Percent
	}
	
	/// <summary>縮小時のアルゴリズム</summary>
	public enum ReductAlgorithm {
		/// <summary>
		/// Nearest is 0, Bilinear is 1 and HiResample is 2. A default-initialised field of this
		/// type therefore means Nearest.
		/// </summary>
		Nearest,
		Bilinear,
		HiResample
	}
	
	/// <summary>回転の角度</summary>
	public enum Rotate {
		/// <summary>
		/// The values run from 0 to 3, so multiplying a value by 90 gives its angle. For example,
		/// R270 is 3, and 3 × 90 is 270.
		/// </summary>
		R0,
		R90,
		R180,
		R270
	}
	
	/// <summary>保存形式</summary>
	public enum SaveFormat {
		/// <summary>
		/// The nine JPEG members hold values 0 to 8 in descending order of their names. Png is 9,
		/// so a value below Png identifies a JPEG format, and a value from Png to Tiff (9 to 11)
		/// identifies a non-JPEG format.
		/// </summary>
		Jpeg90,
		Jpeg80,
		Jpeg70,
		Jpeg60,
		Jpeg50,
		Jpeg40,
		Jpeg30,
		Jpeg20,
		Jpeg10,
		Png,
		Bmp,
		Tiff
	}
	
	/// <summary>タスクバーフラグ</summary>
	public enum TBATFLAG {
		/// <summary>
		/// The two values are separate bits, so both can be combined with a bitwise OR to give 0x3.
		/// </summary>
		TBATF_USEMDITHUMBNAIL = 0x1,
		TBATF_USEMDILIVEPREVIEW = 0x2
	}
	
	/// <summary>
	/// SetProgressState passes these values straight to the shell as integers, so the numbers must
	/// stay as written. NOPROGRESS is 0, and each other state is a single bit.
	/// </summary>
	public enum TBPFLAG {
		TBPF_NOPROGRESS = 0,
		TBPF_INDETERMINATE = 0x1,
		TBPF_NORMAL = 0x2,
		TBPF_ERROR = 0x4,
		TBPF_PAUSED = 0x8
	}
	
	/// <summary>変換の進行度が変化したときに呼び出される</summary>
	public delegate void ConvertParamHandler(ConvertParam pm);
	
	/// <summary>変換進捗値が変化したときに呼び出される</summary>
	/// <param name="zi">変化したZisuiImageのインスタンス</param>
	/// <param name="val">進捗値（0～100）</param>
	public delegate void ZisuiProgressChangedHandler(ZisuiImage zi, int val);
	
	/// <summary>変換進捗段階が変化したときに呼び出される</summary>
	public delegate void ZisuiStateChangedHandler(ZisuiImage zi, ConvertState state);
	
	/// <summary>TaskbarListオブジェクトを定義するためのインターフェースです</summary>
	[System.Runtime.InteropServices.ComImportAttribute()]
	[System.Runtime.InteropServices.GuidAttribute("56FDF342-FD6D-11D0-958A-006097C9A090")]
	[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	public interface ITaskbarList {
		/// <summary>
		/// The interface is IUnknown-based, so the runtime builds its method slots from the
		/// declaration order that follows the three IUnknown slots. Reordering these methods would
		/// make each call reach a different native method.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void HrInit(); 
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void AddTab([System.Runtime.InteropServices.In] System.IntPtr hwnd); 
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void DeleteTab([System.Runtime.InteropServices.In] System.IntPtr hwnd); 
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ActivateTab([System.Runtime.InteropServices.In] System.IntPtr hwnd); 
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetActivateAlt([System.Runtime.InteropServices.In] System.IntPtr hwnd); 
	}
	
	/// <summary>TaskbarList2オブジェクトを定義するためのインターフェースです</summary>
	[System.Runtime.InteropServices.ComImportAttribute]
	[System.Runtime.InteropServices.GuidAttribute("602D4995-B13A-429B-A66E-1935E44F4317")]
	[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	public interface ITaskbarList2 : ITaskbarList {
		/// <summary>
		/// IUnknown-based interop interfaces do not inherit their base's slots. For that reason,
		/// each base method is declared again with "new", first and in the same order, before the
		/// method this interface adds.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		new void HrInit(); 
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		new void AddTab([System.Runtime.InteropServices.In] System.IntPtr hwnd); 
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		new void DeleteTab([System.Runtime.InteropServices.In] System.IntPtr hwnd); 
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		new void ActivateTab([System.Runtime.InteropServices.In] System.IntPtr hwnd); 
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		new void SetActivateAlt([System.Runtime.InteropServices.In] System.IntPtr hwnd); 
		
		/// <summary>
		/// fFullscreen is an integer flag, where 0 means false and any nonzero value means true.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void MarkFullscreenWindow([System.Runtime.InteropServices.In] System.IntPtr hwnd, [System.Runtime.InteropServices.In] int fFullscreen); 
	}
	
	/// <summary>TaskbarList3オブジェクトを定義するためのインターフェースです</summary>
	[System.Runtime.InteropServices.ComImportAttribute]
	[System.Runtime.InteropServices.GuidAttribute("EA1AFB91-9E28-4B86-90E9-9E9F8A5EEFAF")]
	[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	public interface ITaskbarList3 : ITaskbarList2 {
		/// <summary>
		/// ITaskbarList3 repeats all seven inherited methods in base order, because it is
		/// IUnknown-based. Only after them come its own two progress methods.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		new void HrInit(); 
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		new void AddTab([System.Runtime.InteropServices.In] System.IntPtr hwnd); 
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		new void DeleteTab([System.Runtime.InteropServices.In] System.IntPtr hwnd); 
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		new void ActivateTab([System.Runtime.InteropServices.In] System.IntPtr hwnd); 
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		new void SetActivateAlt([System.Runtime.InteropServices.In] System.IntPtr hwnd); 
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		new void MarkFullscreenWindow([System.Runtime.InteropServices.In] System.IntPtr hwnd, [System.Runtime.InteropServices.In] int fFullscreen); 
		
		/// <summary>
		/// The taskbar shows the ratio of ullCompleted to ullTotal. For example, passing 30 and 120
		/// fills a quarter of the bar.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetProgressValue([System.Runtime.InteropServices.In] System.IntPtr hwnd, [System.Runtime.InteropServices.In] ulong ullCompleted, [System.Runtime.InteropServices.In] ulong ullTotal); 
		
		/// <summary>
		/// The tbpFlags value is marshalled as the underlying integer of TBPFLAG. For example,
		/// TBPF_ERROR arrives as 0x4.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void SetProgressState([System.Runtime.InteropServices.In] System.IntPtr hwnd, [System.Runtime.InteropServices.In] TBPFLAG tbpFlags); 
	}
	
	/// <summary>シェルの TaskbarList オブジェクトです</summary>
	[System.Runtime.InteropServices.ComImportAttribute]
	[System.Runtime.InteropServices.GuidAttribute("56FDF344-FD6D-11D0-958A-006097C9A090")]
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class TaskbarListClass : ITaskbarList3 {
		/// <summary>
		/// ComImport makes "new TaskbarListClass()" create the COM object whose CLSID is given in
		/// the GuidAttribute above. The extern methods have no managed body and are forwarded by
		/// the runtime to that object, which is usually used through an ITaskbarList3 reference.
		/// ClassInterfaceType.None means the class exposes only the interfaces it lists and has no
		/// generated class interface of its own.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void HrInit(); 
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void AddTab([System.Runtime.InteropServices.In] System.IntPtr hwnd); 
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void DeleteTab([System.Runtime.InteropServices.In] System.IntPtr hwnd); 
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void ActivateTab([System.Runtime.InteropServices.In] System.IntPtr hwnd); 
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void SetActivateAlt([System.Runtime.InteropServices.In] System.IntPtr hwnd); 
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void MarkFullscreenWindow([System.Runtime.InteropServices.In] System.IntPtr hwnd, [System.Runtime.InteropServices.In] int fFullscreen); 
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void SetProgressValue([System.Runtime.InteropServices.In] System.IntPtr hwnd, [System.Runtime.InteropServices.In] ulong ullCompleted, [System.Runtime.InteropServices.In] ulong ullTotal); 
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void SetProgressState([System.Runtime.InteropServices.In] System.IntPtr hwnd, [System.Runtime.InteropServices.In] TBPFLAG tbpFlags); 
	}
}
