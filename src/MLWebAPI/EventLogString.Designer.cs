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
    internal class EventLogString {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EventLogString() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TELRIVIA.MLV5.MLWebAPI.EventLogString", typeof(EventLogString).Assembly);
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
        ///   GetCommand を要求メッセージを受領しました。\r\n[要求メッセージ]\r\n{0}
        ///   のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string GetCommandRequestReceived {
            get {
                return ResourceManager.GetString("GetCommandRequestReceived", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GetCommand の応答メッセージを送信しました。\r\n[応答メッセージ]\r\n{0}\r\n[応答情報]\r\nヘッダ:{1}\r\nID:{2}\r\n応答レコード:{3}\r\n応答コード:{4}\r\nシステムメッセージ:{5}
        ///   のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string GetCommandResponseSend {
            get {
                return ResourceManager.GetString("GetCommandResponseSend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GetStatus を要求メッセージを受領しました。\r\n[要求メッセージ]\r\n{0}
        ///   のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string GetStatusRequestReceived {
            get {
                return ResourceManager.GetString("GetStatusRequestReceived", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GetStatus の応答メッセージを送信しました。\r\n[応答メッセージ]\r\n{0}\r\n[応答情報]\r\nヘッダ:{1}\r\nID:{2}\r\n応答レコード:{3}\r\n応答コード:{4}\r\nシステムメッセージ:{5}
        ///   のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string GetStatusResponseSend {
            get {
                return ResourceManager.GetString("GetStatusResponseSend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   MakeCommand を要求メッセージを受領しました。\r\n[要求メッセージ]\r\n{0}
        ///   のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string MakeCommandRequestReceived {
            get {
                return ResourceManager.GetString("MakeCommandRequestReceived", resourceCulture);
            }
        }
        
        /// <summary>
        ///   MakeCommand の応答メッセージを送信しました。\r\n[応答メッセージ]\r\n{0}\r\n[応答情報]\r\nヘッダ:{1}\r\nID:{2}\r\n応答レコード:{3}\r\n応答コード:{4}\r\nシステムメッセージ:{5}
        ///   のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string MakeCommandResponseSend {
            get {
                return ResourceManager.GetString("MakeCommandResponseSend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Output を要求メッセージを受領しました。\r\n[要求メッセージ]\r\n{0}
        ///   のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string OutputRequestReceived {
            get {
                return ResourceManager.GetString("OutputRequestReceived", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Output の応答メッセージを送信しました。\r\n[応答メッセージ]\r\n{0}\r\n[応答情報]\r\nヘッダ:{1}\r\nID:{2}\r\n応答レコード:{3}\r\n応答コード:{4}\r\nシステムメッセージ:{5}
        ///   のようにローカライズされている文字列を検索します。
        /// </summary>
        internal static string OutputResponseSend {
            get {
                return ResourceManager.GetString("OutputResponseSend", resourceCulture);
            }
        }
    }
}
