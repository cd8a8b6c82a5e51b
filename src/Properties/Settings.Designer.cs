//------------------------------------------------------------------------------
// アプリケーション設定（ユーザー スコープ）: 最後に使った設定ファイルを覚える。
//------------------------------------------------------------------------------

namespace DigestMaker.Properties {
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastSettingFile {
            get {
                return ((string)(this["LastSettingFile"]));
            }
            set {
                this["LastSettingFile"] = value;
            }
        }
    }
}
