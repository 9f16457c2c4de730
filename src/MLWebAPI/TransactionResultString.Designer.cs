namespace TELRIVIA.MLV5.MLWebAPI {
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
    internal class TransactionResultString {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TransactionResultString() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TELRIVIA.MLV5.MLWebAPI.TransactionResultString", typeof(TransactionResultString).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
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
        ///   接続に成功しました。
        ///   のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string _000_Success {
            get {
                return ResourceManager.GetString("_000_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   実行されました。
        ///   のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string _051_MessageBinaryCommand {
            get {
                return ResourceManager.GetString("_051_MessageBinaryCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   送信先への接続に失敗しました。
        ///   のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string _100_MessageConnectError {
            get {
                return ResourceManager.GetString("_100_MessageConnectError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   送信先への送信に失敗しました。
        ///   のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string _101_MessageSendError {
            get {
                return ResourceManager.GetString("_101_MessageSendError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   送信先への送信がタイムアウトしました。
        ///   のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string _102_MessageSendTimeout {
            get {
                return ResourceManager.GetString("_102_MessageSendTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   送信先からの受信に失敗しました。
        ///   のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string _103_MessageReceiveError {
            get {
                return ResourceManager.GetString("_103_MessageReceiveError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   送信先からの受信に失敗しました。
        ///   のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string _104_MessageReceiveTimeout {
            get {
                return ResourceManager.GetString("_104_MessageReceiveTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   送受信に失敗しました。
        ///   のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string _105_MessageAnyError {
            get {
                return ResourceManager.GetString("_105_MessageAnyError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   送受信に失敗しました。
        ///   のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string _MLWatchError {
            get {
                return ResourceManager.GetString("_MLWatchError", resourceCulture);
            }
        }
    }
}
