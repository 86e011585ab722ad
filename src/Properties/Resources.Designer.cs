namespace Zisui.Properties {
    using System;
    
    
    /// <summary>
    ///   厳密に型付けされたリソース クラスなどを検索するためのメソッドを含む、リソース クラス。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスによって使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Zisui.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型付けされたこのリソース クラスを使用して、すべての検索リソースの
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   donate に類似した型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap donate {
            get {
                object obj = ResourceManager.GetObject("donate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   img_Error に類似した型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap img_Error {
            get {
                object obj = ResourceManager.GetObject("img_Error", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   img_File に類似した型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap img_File {
            get {
                object obj = ResourceManager.GetObject("img_File", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   図 img_Finish に類似した型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap img_Finish {
            get {
                object obj = ResourceManager.GetObject("img_Finish", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   図 img_Prog に類似した型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap img_Prog {
            get {
                object obj = ResourceManager.GetObject("img_Prog", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   購入ページのアドレスを表す型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string str_BuyUrl {
            get {
                return ResourceManager.GetString("str_BuyUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   中止 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string str_Cancel {
            get {
                return ResourceManager.GetString("str_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   閉じる に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string str_Close {
            get {
                return ResourceManager.GetString("str_Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ICJ に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string str_CompressJpeg {
            get {
                return ResourceManager.GetString("str_CompressJpeg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   コントラスト に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string str_Contrast {
            get {
                return ResourceManager.GetString("str_Contrast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   コピー に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string str_CopyFile {
            get {
                return ResourceManager.GetString("str_CopyFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   出力先フォルダ に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string str_DestFolder {
            get {
                return ResourceManager.GetString("str_DestFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   すべての処理が終わりました に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string str_Finish {
            get {
                return ResourceManager.GetString("str_Finish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   お知らせ に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string str_Information {
            get {
                return ResourceManager.GetString("str_Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   縮小・ICJ に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string str_ListReduce {
            get {
                return ResourceManager.GetString("str_ListReduce", resourceCulture);
            }
        }
        
        /// <summary>
        ///   鮮鋭化・ICJ に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string str_ListSharpness {
            get {
                return ResourceManager.GetString("str_ListSharpness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   変換先のフォルダ  が指定されていません に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string str_NoFolder {
            get {
                return ResourceManager.GetString("str_NoFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   縮小 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string str_Reduction {
            get {
                return ResourceManager.GetString("str_Reduction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   読込元と同じフォルダ に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string str_SameFolder {
            get {
                return ResourceManager.GetString("str_SameFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   保存 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string str_SaveImage {
            get {
                return ResourceManager.GetString("str_SaveImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   変換するファイルを探してきます に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string str_SearchFiles {
            get {
                return ResourceManager.GetString("str_SearchFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   鮮鋭化 に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string str_Sharpness {
            get {
                return ResourceManager.GetString("str_Sharpness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ぞいすいで読込めない形式です。
        ///
        ///、JPEG、PNG、BMP、GIF、TIFF に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string str_UnsupportFormat {
            get {
                return ResourceManager.GetString("str_UnsupportFormat", resourceCulture);
            }
        }
    }
}
