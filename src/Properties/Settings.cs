namespace From_iTunes.Properties
{
    /// <summary>
    /// ユーザー設定。MainForm_Load で読み込み、MainForm_FormClosed で保存する。
    /// </summary>
    internal sealed partial class Settings : System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single shared instance so reads and writes through Default are
        /// serialized across threads. Every caller gets this same object, so a value set in one
        /// place is seen everywhere and saved together.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// User-scoped settings are stored per user and can be written at runtime, unlike
        /// application-scoped ones, which are read-only. When no stored value exists, the default
        /// string here is converted to the property type on first read.
        /// </summary>
        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("")]
        public string iTunesLib
        {
            // The indexer key must match the property name exactly. A mismatch throws
            // SettingsPropertyNotFoundException at runtime. Renaming a property also leaves values
            // saved under the old name unread.
            get { return ((string)(this["iTunesLib"])); }
            // Assignment changes only the in-memory value. It reaches disk only when Save is
            // called.
            set { this["iTunesLib"] = value; }
        }

        /// <summary>
        /// The default "0" is converted to decimal zero, not to an int.
        /// </summary>
        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("0")]
        public decimal podcast_max
        {
            // The cast unboxes, so the stored object must be exactly a decimal. The settings
            // system converts both defaults and saved strings to the declared property type, which
            // keeps this true for loaded values.
            get { return ((decimal)(this["podcast_max"])); }
            set { this["podcast_max"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("False")]
        public bool mode_carwings
        {
            get { return ((bool)(this["mode_carwings"])); }
            set { this["mode_carwings"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("False")]
        public bool mode_psp
        {
            get { return ((bool)(this["mode_psp"])); }
            set { this["mode_psp"] = value; }
        }

        /// <summary>
        /// The option1, option2 and option3 groups declare the same nine members with the same
        /// defaults: mp3 True, the other flags False, length 0 and empty text. Keep the three
        /// groups parallel when adding or renaming a member, since their names differ only by the
        /// digit.
        /// </summary>
        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("")]
        public string option1_text
        {
            get { return ((string)(this["option1_text"])); }
            set { this["option1_text"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("")]
        public string xPortFolder_A1
        {
            get { return ((string)(this["xPortFolder_A1"])); }
            set { this["xPortFolder_A1"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("")]
        public string xPortFolder_V1
        {
            get { return ((string)(this["xPortFolder_V1"])); }
            set { this["xPortFolder_V1"] = value; }
        }

        /// <summary>
        /// In each group mp3 is the only flag that starts True, so a fresh user sees mp3 checked
        /// and aac unchecked.
        /// </summary>
        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("True")]
        public bool option1_mp3
        {
            get { return ((bool)(this["option1_mp3"])); }
            set { this["option1_mp3"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("False")]
        public bool option1_aac
        {
            get { return ((bool)(this["option1_aac"])); }
            set { this["option1_aac"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("False")]
        public bool option1_kana
        {
            get { return ((bool)(this["option1_kana"])); }
            set { this["option1_kana"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("False")]
        public bool option1_roman
        {
            get { return ((bool)(this["option1_roman"])); }
            set { this["option1_roman"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("0")]
        public decimal option1_length
        {
            get { return ((decimal)(this["option1_length"])); }
            set { this["option1_length"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("False")]
        public bool option1_dot
        {
            get { return ((bool)(this["option1_dot"])); }
            set { this["option1_dot"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("")]
        public string option2_text
        {
            get { return ((string)(this["option2_text"])); }
            set { this["option2_text"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("")]
        public string xPortFolder_A2
        {
            get { return ((string)(this["xPortFolder_A2"])); }
            set { this["xPortFolder_A2"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("")]
        public string xPortFolder_V2
        {
            get { return ((string)(this["xPortFolder_V2"])); }
            set { this["xPortFolder_V2"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("True")]
        public bool option2_mp3
        {
            get { return ((bool)(this["option2_mp3"])); }
            set { this["option2_mp3"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("False")]
        public bool option2_aac
        {
            get { return ((bool)(this["option2_aac"])); }
            set { this["option2_aac"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("False")]
        public bool option2_kana
        {
            get { return ((bool)(this["option2_kana"])); }
            set { this["option2_kana"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("False")]
        public bool option2_roman
        {
            get { return ((bool)(this["option2_roman"])); }
            set { this["option2_roman"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("0")]
        public decimal option2_length
        {
            get { return ((decimal)(this["option2_length"])); }
            set { this["option2_length"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("False")]
        public bool option2_dot
        {
            get { return ((bool)(this["option2_dot"])); }
            set { this["option2_dot"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("")]
        public string option3_text
        {
            get { return ((string)(this["option3_text"])); }
            set { this["option3_text"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("")]
        public string xPortFolder_A3
        {
            get { return ((string)(this["xPortFolder_A3"])); }
            set { this["xPortFolder_A3"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("")]
        public string xPortFolder_V3
        {
            get { return ((string)(this["xPortFolder_V3"])); }
            set { this["xPortFolder_V3"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("True")]
        public bool option3_mp3
        {
            get { return ((bool)(this["option3_mp3"])); }
            set { this["option3_mp3"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("False")]
        public bool option3_aac
        {
            get { return ((bool)(this["option3_aac"])); }
            set { this["option3_aac"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("False")]
        public bool option3_kana
        {
            get { return ((bool)(this["option3_kana"])); }
            set { this["option3_kana"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("False")]
        public bool option3_roman
        {
            get { return ((bool)(this["option3_roman"])); }
            set { this["option3_roman"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("0")]
        public decimal option3_length
        {
            get { return ((decimal)(this["option3_length"])); }
            set { this["option3_length"] = value; }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("False")]
        public bool option3_dot
        {
            get { return ((bool)(this["option3_dot"])); }
            set { this["option3_dot"] = value; }
        }

        /// <summary>
        /// The default "0" is converted to int, and the getter unboxes it as int. Changing the
        /// declared type here without changing the cast breaks every read.
        /// </summary>
        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("0")]
        public int selected_option
        {
            get { return ((int)(this["selected_option"])); }
            set { this["selected_option"] = value; }
        }
    }
}
