namespace ManagedEASYBus.Properties {
    // Einstellungen dieser Bibliothek: der Schalter der ausführlichen Portaufzeichnung (EASYBus.ActivatePortLogging),
    // gespeichert in der user.config des Benutzers.
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool bUseFullPortLogging {
            get {
                return ((bool)(this["bUseFullPortLogging"]));
            }
            set {
                this["bUseFullPortLogging"] = value;
            }
        }
    }
}
