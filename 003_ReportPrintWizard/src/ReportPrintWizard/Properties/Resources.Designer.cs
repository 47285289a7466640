namespace ReportPrintWizard.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションを指定して
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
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
        ///   このクラスで使用されているキャッシュされた ResourceManager のインスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ReportPrintWizard.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべてのリソース検索に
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
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap MainIcon {
            get {
                object obj = ResourceManager.GetObject("MainIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Icon 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Icon MainIcon1 {
            get {
                object obj = ResourceManager.GetObject("MainIcon1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   {0}
        ///   が見つかりませんでした。
        /// </summary>
        internal static string MsgErr_FILE_NOTFOUND {
            get {
                return ResourceManager.GetString("MsgErr_FILE_NOTFOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   既にReportPrintWizardを実行中です。
        /// </summary>
        internal static string MsgErr_MUTEX_CREATED {
            get {
                return ResourceManager.GetString("MsgErr_MUTEX_CREATED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   作成フォルダを指定してください。
        /// </summary>
        internal static string MsgErrDBNameEmpty {
            get {
                return ResourceManager.GetString("MsgErrDBNameEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   設定データベースサーバー名を入力してください。
        /// </summary>
        internal static string MsgErrDBServerNameEmpty {
            get {
                return ResourceManager.GetString("MsgErrDBServerNameEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   設定データベースユーザー名，パスワードを入力してください。
        /// </summary>
        internal static string MsgErrDBUserEmpty {
            get {
                return ResourceManager.GetString("MsgErrDBUserEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   作成フォルダを指定してください。
        /// </summary>
        internal static string MsgErrDesignSourceEmpty {
            get {
                return ResourceManager.GetString("MsgErrDesignSourceEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   致命的なエラーが発生しました
        /// </summary>
        internal static string MsgErrFATAL {
            get {
                return ResourceManager.GetString("MsgErrFATAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ライセンスキーが不正です。
        /// </summary>
        internal static string MsgErrLicenseKeyInvalid {
            get {
                return ResourceManager.GetString("MsgErrLicenseKeyInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   帳票のライセンスキーではありません。
        /// </summary>
        internal static string MsgErrLicenseKeyNotReport {
            get {
                return ResourceManager.GetString("MsgErrLicenseKeyNotReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   既に使用されているライセンスキーです。
        /// </summary>
        internal static string MsgErrLicenseKeyUsed {
            get {
                return ResourceManager.GetString("MsgErrLicenseKeyUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   評価版ライセンスキーは同時稼働できません。
        /// </summary>
        internal static string MsgErrLicenseKeyUsedEvaluation {
            get {
                return ResourceManager.GetString("MsgErrLicenseKeyUsedEvaluation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォルダが存在しません。\n{0}
        /// </summary>
        internal static string MsgErrNoExistsFolder {
            get {
                return ResourceManager.GetString("MsgErrNoExistsFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   設定データベースから出力データが見つかりませんでした。\n処理対象を確認してください。\n\n更新日時からデータの取得に指定できる最大値と最小値は以下のクエリで確認できます。\n\nselect min(update_time), max(update_time) from イベントログ
        /// </summary>
        internal static string MsgErrNoReportData {
            get {
                return ResourceManager.GetString("MsgErrNoReportData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   すでに接続中のサーバーがあります。
        /// </summary>
        internal static string MsgErrReportDBisAleadyConnecting {
            get {
                return ResourceManager.GetString("MsgErrReportDBisAleadyConnecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   インスタンス名を選択してください。
        /// </summary>
        internal static string MsgErrSelectInstance {
            get {
                return ResourceManager.GetString("MsgErrSelectInstance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   既に実行ログが存在するインスタンス名があります。
        ///終了して実行ログを削除するか、以下のインスタンスを処理対象から削除してください。\n{0}
        /// </summary>
        internal static string MsgErrSelectInstanceDuplicate {
            get {
                return ResourceManager.GetString("MsgErrSelectInstanceDuplicate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   帳票様式を選択してください。
        /// </summary>
        internal static string MsgErrSelectSheet {
            get {
                return ResourceManager.GetString("MsgErrSelectSheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   メモリ使用量を抑えるため、1帳票ずつ出力を実行します。
        /// </summary>
        internal static string MsgInfoAggregateDesign {
            get {
                return ResourceManager.GetString("MsgInfoAggregateDesign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} / {1} 帳票の出力を中止しました。
        /// </summary>
        internal static string MsgOutputAborted {
            get {
                return ResourceManager.GetString("MsgOutputAborted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   帳票を出力しています。
        ///（完了:{0} 中止:{1} 残り:{2}）
        /// </summary>
        internal static string MsgOutputAborting {
            get {
                return ResourceManager.GetString("MsgOutputAborting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} 帳票の出力が完了しました。
        /// </summary>
        internal static string MsgOutputCompleted {
            get {
                return ResourceManager.GetString("MsgOutputCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   帳票の出力を中止します。
        ///よろしいですか。
        /// </summary>
        internal static string MsgWarnAbort {
            get {
                return ResourceManager.GetString("MsgWarnAbort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   全画面共通です。出力設定を中止しても取得したデータ等はクリアされません。
        ///メニュー画面から再実行した場合、取得したデータと入力した実行条件は引き継がれます。
        ///よろしいですか。
        /// </summary>
        internal static string MsgWarnCancel {
            get {
                return ResourceManager.GetString("MsgWarnCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   実行ログが\n取得済みの機器\n以下で表示される\n台数です。
        /// </summary>
        internal static string MsgWarnSelectInstanceDuplicate {
            get {
                return ResourceManager.GetString("MsgWarnSelectInstanceDuplicate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   実行パラメータ {0} の形式が認められません。
        /// </summary>
        internal static string PARAMETER_INVALID {
            get {
                return ResourceManager.GetString("PARAMETER_INVALID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   実行パラメータ {0} を指定してください。
        /// </summary>
        internal static string PARAMETER_NOT_SPECIFIED {
            get {
                return ResourceManager.GetString("PARAMETER_NOT_SPECIFIED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   評価版
        /// </summary>
        internal static string PRODUCT_EVALUATION {
            get {
                return ResourceManager.GetString("PRODUCT_EVALUATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   製品版
        /// </summary>
        internal static string PRODUCT_REGULAR {
            get {
                return ResourceManager.GetString("PRODUCT_REGULAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   試用版
        /// </summary>
        internal static string PRODUCT_UNREGISTERED {
            get {
                return ResourceManager.GetString("PRODUCT_UNREGISTERED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap ProgressAnimation {
            get {
                object obj = ResourceManager.GetObject("ProgressAnimation", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   有効期限:
        /// </summary>
        internal static string STRING_EXPIRATIONDATE {
            get {
                return ResourceManager.GetString("STRING_EXPIRATIONDATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   評価版の有効期限が切れています。
        /// </summary>
        internal static string STRING_EXPIRATIONDATE_EXPIRED {
            get {
                return ResourceManager.GetString("STRING_EXPIRATIONDATE_EXPIRED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   出力帳票
        /// </summary>
        internal static string TITLE_OutputDesignList {
            get {
                return ResourceManager.GetString("TITLE_OutputDesignList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   出力ファイル名
        /// </summary>
        internal static string TITLE_OutputFiles {
            get {
                return ResourceManager.GetString("TITLE_OutputFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   出力フォルダ
        /// </summary>
        internal static string TITLE_OutputFolder {
            get {
                return ResourceManager.GetString("TITLE_OutputFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   対象期間
        /// </summary>
        internal static string TITLE_OutputPeriod {
            get {
                return ResourceManager.GetString("TITLE_OutputPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   出力形式
        /// </summary>
        internal static string TITLE_OutputType {
            get {
                return ResourceManager.GetString("TITLE_OutputType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   帳票専用設定データベース
        /// </summary>
        internal static string TITLE_ReportServer {
            get {
                return ResourceManager.GetString("TITLE_ReportServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   エラー
        /// </summary>
        internal static string Type_Error {
            get {
                return ResourceManager.GetString("Type_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ＥＸＣＥＬ
        /// </summary>
        internal static string Type_OutputTypeEXCELX {
            get {
                return ResourceManager.GetString("Type_OutputTypeEXCELX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ＭＨＴＭＬ
        /// </summary>
        internal static string Type_OutputTypeMHTML {
            get {
                return ResourceManager.GetString("Type_OutputTypeMHTML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ＰＤＦ
        /// </summary>
        internal static string Type_OutputTypePDF {
            get {
                return ResourceManager.GetString("Type_OutputTypePDF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   警告
        /// </summary>
        internal static string Type_Warning {
            get {
                return ResourceManager.GetString("Type_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フィルター文字列とフィルターのパターンをカンマ区切りで指定してください。\n    例）123,456.txt\n        abc,def.csv\n        Input,(\d\d\d)\_(\d\d\)\_(\d\d).txt
        /// </summary>
        internal static string VALUE_DetaultTextFilter {
            get {
                return ResourceManager.GetString("VALUE_DetaultTextFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   TRY
        /// </summary>
        internal static string VALUE_LICENSEKEY_EVALUATION {
            get {
                return ResourceManager.GetString("VALUE_LICENSEKEY_EVALUATION", resourceCulture);
            }
        }
    }
}
