namespace WeChatPc.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string WeChat_Path {
            get {
                return ((string)(this["WeChat_Path"]));
            }
            set {
                this["WeChat_Path"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.vendor.example")]
        public string WeChat_ClickMore {
            get {
                return ((string)(this["WeChat_ClickMore"]));
            }
            set {
                this["WeChat_ClickMore"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.vendor.example/Products/Detail/16.html")]
        public string WeChat_SysarexPhone {
            get {
                return ((string)(this["WeChat_SysarexPhone"]));
            }
            set {
                this["WeChat_SysarexPhone"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.vendor.example")]
        public string WeChat_SysarexHomePage {
            get {
                return ((string)(this["WeChat_SysarexHomePage"]));
            }
            set {
                this["WeChat_SysarexHomePage"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.vendor.example/About/Article/2.html")]
        public string WeChat_SysarexAboutUs {
            get {
                return ((string)(this["WeChat_SysarexAboutUs"]));
            }
            set {
                this["WeChat_SysarexAboutUs"] = value;
            }
        }
    }
}
