namespace ReportSetting.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ReportSetting.Properties.Resources", typeof(Resources).Assembly);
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
        ///   エラー
        /// </summary>
        internal static string Type_Error {
            get {
                return ResourceManager.GetString("Type_Error", resourceCulture);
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
        ///   TRY
        /// </summary>
        internal static string VALUE_LICENSEKEY_EVALUATION {
            get {
                return ResourceManager.GetString("VALUE_LICENSEKEY_EVALUATION", resourceCulture);
            }
        }
    }
}
