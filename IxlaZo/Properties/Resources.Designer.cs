namespace IxlaZo.Properties {
    /// <summary>
    ///   強く型指定されたリソース クラスです。
    ///   検索、リソースのローカライズなどを実行します。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder をツールで生成
    //  によって自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルに移動し、次に、
    // ResGen ツールを /str オプションで実行するときに、そのファイルの
    // カスタム ツールを再実行します。
    // または、VS プロジェクトを再ビルドします。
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("IxlaZo.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   このリソース クラスを使用して、現在のスレッドのカレント ユーザー インターフェイス カルチャをオーバーライドします。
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
        ///   System.Drawing.Icon に類似した型 (Icon) のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Icon Document {
            get {
                object obj = ResourceManager.GetObject("Document", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   注) &quot;RENRENIACommt.ocx&quot; にオンラインレコーダ通信機能が正しく登録されていないため、
        ///計測器と通信できません。 &quot;Setup&quot;フォルダの &quot;Install.exe&quot; ファイルを実行してください。 
        /// に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrConnectMeter {
            get {
                return ResourceManager.GetString("ErrConnectMeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイルが開けません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrFileOpen {
            get {
                return ResourceManager.GetString("ErrFileOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   指定した型の計測器は、このソフトウェアをサポートしていないか、通信準備がされていない可能性があります。
        ///計測器に該当するアドオンソフトが登録されているか確認してください。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrSupportMeter {
            get {
                return ResourceManager.GetString("ErrSupportMeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   システムエラーです。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrSystem {
            get {
                return ResourceManager.GetString("ErrSystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   使用可能なチャネルがありません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrUseCh {
            get {
                return ResourceManager.GetString("ErrUseCh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Graph ファイル (*.Gdf)|*.Gdf に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ExtGraphSheet {
            get {
                return ResourceManager.GetString("ExtGraphSheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Setting ファイル (*.Sdf)|*.Sdf に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ExtSettingSheet {
            get {
                return ResourceManager.GetString("ExtSettingSheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Graph ファイル|*.Gdf に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FilterGraphSheet {
            get {
                return ResourceManager.GetString("FilterGraphSheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイル操作|RecordBase (*.Rdf)|*.Rdf;*.Gdf;*.Sdf に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FilterOpen {
            get {
                return ResourceManager.GetString("FilterOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Setting ファイル|*.Rdf に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FilterSettingSheet {
            get {
                return ResourceManager.GetString("FilterSettingSheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FmtDate {
            get {
                return ResourceManager.GetString("FmtDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   名前を付けて保存 - {0} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FmtSaveAs {
            get {
                return ResourceManager.GetString("FmtSaveAs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   上書き保存 - {0} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FmtSaveOver {
            get {
                return ResourceManager.GetString("FmtSaveOver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} | {1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FmtSheetTitle {
            get {
                return ResourceManager.GetString("FmtSheetTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   計測値表示 [&lt;{0}:{1}:{2}&gt; - &lt;{3}:{4}:{5}&gt;] に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FmtShowPanelMeas {
            get {
                return ResourceManager.GetString("FmtShowPanelMeas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FmtTime {
            get {
                return ResourceManager.GetString("FmtTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} + {1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FuncAddition {
            get {
                return ResourceManager.GetString("FuncAddition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} = ( {1} / {2} ) * {3} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FuncCE {
            get {
                return ResourceManager.GetString("FuncCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} = ( {1} + {2} ) / 2 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FuncCH {
            get {
                return ResourceManager.GetString("FuncCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} = ( {1} - {2} ) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FuncCS {
            get {
                return ResourceManager.GetString("FuncCS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} / {1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FuncDivide {
            get {
                return ResourceManager.GetString("FuncDivide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} * {1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FuncMultiply {
            get {
                return ResourceManager.GetString("FuncMultiply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   数式なし に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FuncNO {
            get {
                return ResourceManager.GetString("FuncNO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} = ( ( {1} / ( ( {2} - {3} ) / ( {4} - 1 ) ) ) - ( {5}.Step / {6} ).floor * {7} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FuncSTEP {
            get {
                return ResourceManager.GetString("FuncSTEP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} - {1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FuncSubtract {
            get {
                return ResourceManager.GetString("FuncSubtract", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Icon に類似した型 (Icon) のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Icon Graph {
            get {
                object obj = ResourceManager.GetObject("Graph", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   使用CH　{0} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MsgMorikae {
            get {
                return ResourceManager.GetString("MsgMorikae", resourceCulture);
            }
        }
        
        /// <summary>
        ///   保存してよろしいですか？ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MsgSaveModify {
            get {
                return ResourceManager.GetString("MsgSaveModify", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Icon に類似した型 (Icon) のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Icon RecodeSt {
            get {
                object obj = ResourceManager.GetObject("RecodeSt", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   警報 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrAlarm {
            get {
                return ResourceManager.GetString("StrAlarm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   下 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrAlarmLow {
            get {
                return ResourceManager.GetString("StrAlarmLow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   上 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrAlarmUp {
            get {
                return ResourceManager.GetString("StrAlarmUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   No に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrChannel {
            get {
                return ResourceManager.GetString("StrChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   補正 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrCoeff {
            get {
                return ResourceManager.GetString("StrCoeff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   備考 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrComment {
            get {
                return ResourceManager.GetString("StrComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   目次 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrContents {
            get {
                return ResourceManager.GetString("StrContents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   制御 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrControl {
            get {
                return ResourceManager.GetString("StrControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Data（使用CH1） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrData {
            get {
                return ResourceManager.GetString("StrData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   比較波形 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrDataCompare {
            get {
                return ResourceManager.GetString("StrDataCompare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   波形データ No に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrDataNo {
            get {
                return ResourceManager.GetString("StrDataNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   受信波形データ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrDataReceive {
            get {
                return ResourceManager.GetString("StrDataReceive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   日時 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrDateTime {
            get {
                return ResourceManager.GetString("StrDateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   （外部入力） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrExtCh {
            get {
                return ResourceManager.GetString("StrExtCh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   外部入力 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrExtTorigger {
            get {
                return ResourceManager.GetString("StrExtTorigger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   データ形式 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrFormat {
            get {
                return ResourceManager.GetString("StrFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フリーラン に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrFreerun {
            get {
                return ResourceManager.GetString("StrFreerun", resourceCulture);
            }
        }
        
        /// <summary>
        ///   グラフ表示機能 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrFunction {
            get {
                return ResourceManager.GetString("StrFunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   グラフ表示 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrGraph {
            get {
                return ResourceManager.GetString("StrGraph", resourceCulture);
            }
        }
        
        /// <summary>
        ///   機器構成 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrHardware {
            get {
                return ResourceManager.GetString("StrHardware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   操作 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrHowTo {
            get {
                return ResourceManager.GetString("StrHowTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hpｆ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrHpfVal {
            get {
                return ResourceManager.GetString("StrHpfVal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フリーラン（初期色） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrInitial {
            get {
                return ResourceManager.GetString("StrInitial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サンプリング間隔 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrInterval {
            get {
                return ResourceManager.GetString("StrInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   整数開平演算 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrIntRjc {
            get {
                return ResourceManager.GetString("StrIntRjc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lpf形式 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrLpfType {
            get {
                return ResourceManager.GetString("StrLpfType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lpf に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrLpfVal {
            get {
                return ResourceManager.GetString("StrLpfVal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   本体 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrMainCh {
            get {
                return ResourceManager.GetString("StrMainCh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   下位 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrMajor {
            get {
                return ResourceManager.GetString("StrMajor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   マニュアル に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrManual {
            get {
                return ResourceManager.GetString("StrManual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   名称 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrName {
            get {
                return ResourceManager.GetString("StrName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   なし に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrNothing {
            get {
                return ResourceManager.GetString("StrNothing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   測定対象オフセット値 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrOffset {
            get {
                return ResourceManager.GetString("StrOffset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   測定対象レンジ値 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrRange {
            get {
                return ResourceManager.GetString("StrRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   リピート に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrRepeat {
            get {
                return ResourceManager.GetString("StrRepeat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   センサ種類 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrSensor {
            get {
                return ResourceManager.GetString("StrSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   シリアル No に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrSerialNo {
            get {
                return ResourceManager.GetString("StrSerialNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   設定 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrSetting {
            get {
                return ResourceManager.GetString("StrSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   単位ステップの分割数 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrSpan {
            get {
                return ResourceManager.GetString("StrSpan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   開始日 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrStartDate {
            get {
                return ResourceManager.GetString("StrStartDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   開始時刻 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrStartTime {
            get {
                return ResourceManager.GetString("StrStartTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Step に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrStep {
            get {
                return ResourceManager.GetString("StrStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Data（使用CH2） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrSubCh {
            get {
                return ResourceManager.GetString("StrSubCh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   スイッチボックス に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrSwitchBox {
            get {
                return ResourceManager.GetString("StrSwitchBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   トリガ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrTorigger {
            get {
                return ResourceManager.GetString("StrTorigger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   単位 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrUnit {
            get {
                return ResourceManager.GetString("StrUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   使用 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrUse {
            get {
                return ResourceManager.GetString("StrUse", resourceCulture);
            }
        }
    }
}
