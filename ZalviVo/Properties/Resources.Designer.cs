namespace ZalviVo.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直してください。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalviVo.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   このリソース クラスを使用して、すべての検索リソースに対し、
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
        ///   「{0}」に異常な応答があります。送信データ数が不正です。
        ///
        ///対策：機器のコマンド仕様を確認してください。 との類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrADDataNum {
            get {
                return ResourceManager.GetString("ErrADDataNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}データ数が異常です。
        ///
        ///対策：機器のコマンド仕様から送信データ数を確認してください。 との類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrADDataNum2 {
            get {
                return ResourceManager.GetString("ErrADDataNum2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サブチャンネル設定が異常です。{0}
        ///
        ///対策：サブチャンネル毎に単位やデータの小数位置を設定されている場合は１つに揃えてください。
        /// </summary>
        internal static string ErrChSetting {
            get {
                return ResourceManager.GetString("ErrChSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「{0}」に対し、異常な応答がありました。
        ///
        ///対策：機器のコマンド仕様を確認してください。 との類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrCommand {
            get {
                return ResourceManager.GetString("ErrCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   通信を開く際にエラーになりました。(エラー番号 {0}、エラー文 {1})
        ///
        ///対策：計測機器を接続しているか、電源が入っているかなどを確認してください。 との類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrConnect {
            get {
                return ResourceManager.GetString("ErrConnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   機器への仕様が無効です。{0}は有効設定外の値です。
        ///
        ///対策：機器のコマンド仕様を確認してください。 との類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrFunction {
            get {
                return ResourceManager.GetString("ErrFunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サブチャンネルの単位設定が異常です。
        ///
        ///対策：チャンネル設定で単位、データの小数位置を１つに揃えてください。
        /// </summary>
        internal static string ErrMeasUnit {
            get {
                return ResourceManager.GetString("ErrMeasUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   機器に接続していない状態で機器制御しようとしました。
        ///
        ///対策：ソフトウェア上の不具合の可能性がありますので、お問い合わせをお願いします。 との類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrNotConnectProcess {
            get {
                return ResourceManager.GetString("ErrNotConnectProcess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「{0}」に異常な応答があります。受信データ数が不正です。
        ///
        ///対策：機器のコマンド仕様を確認してください。 との類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrPreDataNum {
            get {
                return ResourceManager.GetString("ErrPreDataNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   結果データのフォーマットが異常です。
        ///
        ///対策：結果データを手動で変更した場合や、不正な作用を受けた場合に表示されますので、結果データを参照してください。 との類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrResFormat {
            get {
                return ResourceManager.GetString("ErrResFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   メソッドまたはプロパティは実装されていません。
        ///
        ///対策：ソフトウェア上の不具合の可能性がありますので、お問い合わせをお願いします。 との類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrUnknown {
            get {
                return ResourceManager.GetString("ErrUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「{0}」への送信データに対し、機器から異常値が返却されました。{1}
        ///
        ///対策：機器のコマンド仕様を確認してください。 との類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrUsbResult {
            get {
                return ResourceManager.GetString("ErrUsbResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「{0}」に対し、既に使用されています。
        ///
        ///対策：他のアプリケーションへの制御を終了させてください。 との類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrUsbSerial {
            get {
                return ResourceManager.GetString("ErrUsbSerial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   使用されるメインチャンネル数が不正です。{0}
        ///
        ///対策：機器よりも多い数のメインチャンネルが有効に設定されています。メインチャンネル設定からメインチャンネルを削除してください。 との類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrUseCh {
            get {
                return ResourceManager.GetString("ErrUseCh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   使用される計測機器数が不正です。{0}
        ///
        ///対策：現在は計測機器１つのみ使用できます。計測機器設定から計測機器を削除してください。 との類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrUseMeter {
            get {
                return ResourceManager.GetString("ErrUseMeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DataNo との類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrDataNo {
            get {
                return ResourceManager.GetString("StrDataNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CE との類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrExtCh {
            get {
                return ResourceManager.GetString("StrExtCh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CH との類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrMainCh {
            get {
                return ResourceManager.GetString("StrMainCh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CS との類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrSubCh {
            get {
                return ResourceManager.GetString("StrSubCh", resourceCulture);
            }
        }
    }
}
