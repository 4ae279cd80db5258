namespace gmlUX.Properties
{
    /// <summary>
    /// The program's settings with their defaults; ActiveGML2.UX.exe.config may override them in
    /// its userSettings section.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Opens the trace window when the program starts.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool ShowTraceWindow
        {
            get { return (bool)this["ShowTraceWindow"]; }
            set { this["ShowTraceWindow"] = value; }
        }

        /// <summary>
        /// GML run when the program starts and after each reset.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string StartupGmlCode
        {
            get { return (string)this["StartupGmlCode"]; }
            set { this["StartupGmlCode"] = value; }
        }

        /// <summary>
        /// Starts the WCF service when the program starts.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool WCFServiceAutostart
        {
            get { return (bool)this["WCFServiceAutostart"]; }
            set { this["WCFServiceAutostart"] = value; }
        }

        /// <summary>
        /// The gadget folder (xs*.xaml), relative to the exe.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("Gadgets")]
        public string xsGadgetPath
        {
            get { return (string)this["xsGadgetPath"]; }
            set { this["xsGadgetPath"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("localhost")]
        public string TrackingServiceHost
        {
            get { return (string)this["TrackingServiceHost"]; }
            set { this["TrackingServiceHost"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("8585")]
        public int TrackingServicePort
        {
            get { return (int)this["TrackingServicePort"]; }
            set { this["TrackingServicePort"] = value; }
        }
    }
}
