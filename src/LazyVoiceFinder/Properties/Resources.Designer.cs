namespace LazyVoiceFinder.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LazyVoiceFinder.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースに対し、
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
        
        internal static System.IO.UnmanagedMemoryStream BlankWave {
            get {
                return ResourceManager.GetStream("BlankWave", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap imageError16 {
            get {
                object obj = ResourceManager.GetObject("imageError16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap imageFileOpen16 {
            get {
                object obj = ResourceManager.GetObject("imageFileOpen16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon imageFileOpen161 {
            get {
                object obj = ResourceManager.GetObject("imageFileOpen161", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Bitmap imageInfo16 {
            get {
                object obj = ResourceManager.GetObject("imageInfo16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap imagePluginOpen16 {
            get {
                object obj = ResourceManager.GetObject("imagePluginOpen16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap imageWarn16 {
            get {
                object obj = ResourceManager.GetObject("imageWarn16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap imaseGameSettings16 {
            get {
                object obj = ResourceManager.GetObject("imaseGameSettings16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap imaseSettings16 {
            get {
                object obj = ResourceManager.GetObject("imaseSettings16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap imgLogClose16 {
            get {
                object obj = ResourceManager.GetObject("imgLogClose16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap imgLogOpenErr16 {
            get {
                object obj = ResourceManager.GetObject("imgLogOpenErr16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap imgLogOpenNone16 {
            get {
                object obj = ResourceManager.GetObject("imgLogOpenNone16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap imgLogOpenOk16 {
            get {
                object obj = ResourceManager.GetObject("imgLogOpenOk16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap imgLogOpenWarn16 {
            get {
                object obj = ResourceManager.GetObject("imgLogOpenWarn16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap imgPause16 {
            get {
                object obj = ResourceManager.GetObject("imgPause16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap imgPlayback16 {
            get {
                object obj = ResourceManager.GetObject("imgPlayback16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap imgReload16 {
            get {
                object obj = ResourceManager.GetObject("imgReload16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap imgStop16 {
            get {
                object obj = ResourceManager.GetObject("imgStop16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap imgSwapItems {
            get {
                object obj = ResourceManager.GetObject("imgSwapItems", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LazyVoiceFinder {
            get {
                object obj = ResourceManager.GetObject("LazyVoiceFinder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LazyVoiceFinder64 {
            get {
                object obj = ResourceManager.GetObject("LazyVoiceFinder64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LogoMark {
            get {
                object obj = ResourceManager.GetObject("LogoMark", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap migemoModeExtended {
            get {
                object obj = ResourceManager.GetObject("migemoModeExtended", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap migemoModeStandard {
            get {
                object obj = ResourceManager.GetObject("migemoModeStandard", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap searchModeAnd {
            get {
                object obj = ResourceManager.GetObject("searchModeAnd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap searchModeExact {
            get {
                object obj = ResourceManager.GetObject("searchModeExact", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap searchModeOr {
            get {
                object obj = ResourceManager.GetObject("searchModeOr", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap searchModePartial {
            get {
                object obj = ResourceManager.GetObject("searchModePartial", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap searchModePrefix {
            get {
                object obj = ResourceManager.GetObject("searchModePrefix", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap searchModeRegex {
            get {
                object obj = ResourceManager.GetObject("searchModeRegex", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap searchModeSuffix {
            get {
                object obj = ResourceManager.GetObject("searchModeSuffix", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap searchOptMatchCase {
            get {
                object obj = ResourceManager.GetObject("searchOptMatchCase", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap searchOptMatchWord {
            get {
                object obj = ResourceManager.GetObject("searchOptMatchWord", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap searchTargetDialogue1 {
            get {
                object obj = ResourceManager.GetObject("searchTargetDialogue1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap searchTargetDialogue2 {
            get {
                object obj = ResourceManager.GetObject("searchTargetDialogue2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap searchTargetEdid {
            get {
                object obj = ResourceManager.GetObject("searchTargetEdid", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap searchTargetFileName {
            get {
                object obj = ResourceManager.GetObject("searchTargetFileName", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap searchTargetFormId {
            get {
                object obj = ResourceManager.GetObject("searchTargetFormId", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap searchTargetRelativePath {
            get {
                object obj = ResourceManager.GetObject("searchTargetRelativePath", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
