namespace ValnoLor.Calculate.Common.Properties {
    // Strongly-typed resource class for strings.resx, in the form StronglyTypedResourceBuilder writes.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ValnoLor.Calculate.Common.Properties.strings", typeof(strings).Assembly);
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        
        internal static string AutoUpdate_Checking_for_updates {
            get { return ResourceManager.GetString("AutoUpdate_Checking_for_updates", resourceCulture); }
        }
        
        internal static string AutoUpdate_Could_not_check_for_new_version_of__0____1_ {
            get { return ResourceManager.GetString("AutoUpdate_Could_not_check_for_new_version_of__0____1_", resourceCulture); }
        }
        
        internal static string AutoUpdate_Downloading_new_version {
            get { return ResourceManager.GetString("AutoUpdate_Downloading_new_version", resourceCulture); }
        }
        
        internal static string AutoUpdate_Downloading_new_version___0__ {
            get { return ResourceManager.GetString("AutoUpdate_Downloading_new_version___0__", resourceCulture); }
        }
        
        internal static string AutoUpdate_File_is_still_in_use__please_start__0__again {
            get { return ResourceManager.GetString("AutoUpdate_File_is_still_in_use__please_start__0__again", resourceCulture); }
        }
        
        internal static string AutoUpdate_New_version_found {
            get { return ResourceManager.GetString("AutoUpdate_New_version_found", resourceCulture); }
        }
        
        internal static string AutoUpdate_Running_latest_version_of {
            get { return ResourceManager.GetString("AutoUpdate_Running_latest_version_of", resourceCulture); }
        }
        
        internal static string AutoUpdate_Sorry__an_error_occured__Please_download_and_install_latest_version_from {
            get { return ResourceManager.GetString("AutoUpdate_Sorry__an_error_occured__Please_download_and_install_latest_version_from", resourceCulture); }
        }
        
        internal static string AutoUpdate__New_version_already_downloaded {
            get { return ResourceManager.GetString("AutoUpdate__New_version_already_downloaded", resourceCulture); }
        }
        
        internal static string AutoUpdate_www_ValnoLor_com {
            get { return ResourceManager.GetString("AutoUpdate_www_ValnoLor_com", resourceCulture); }
        }
        
        internal static string LoginHelper_Email_is_required {
            get { return ResourceManager.GetString("LoginHelper_Email_is_required", resourceCulture); }
        }
        
        internal static string LoginHelper_Email_too_long__Must_be__0__characters_or_shorter_ {
            get { return ResourceManager.GetString("LoginHelper_Email_too_long__Must_be__0__characters_or_shorter_", resourceCulture); }
        }
        
        internal static string LoginHelper_Invalid_email__please_verify {
            get { return ResourceManager.GetString("LoginHelper_Invalid_email__please_verify", resourceCulture); }
        }
        
        internal static string LoginHelper_Password_can_t_be_empty_ {
            get { return ResourceManager.GetString("LoginHelper_Password_can_t_be_empty_", resourceCulture); }
        }
        
        internal static string LoginHelper_Password_contains_invalid_characters__Use_only_numbers_and_letters_A_Z__upper_or_lower_case_ {
            get { return ResourceManager.GetString("LoginHelper_Password_contains_invalid_characters__Use_only_numbers_and_letters_A_Z__upper_or_lower_case_", resourceCulture); }
        }
        
        internal static string LoginHelper_Password_contains_invalid_unicode_characters__Use_only_numbers_and_letters_A_Z__upper_or_lower_case_ {
            get { return ResourceManager.GetString("LoginHelper_Password_contains_invalid_unicode_characters__Use_only_numbers_and_letters_A_Z__upper_or_lower_case_", resourceCulture); }
        }
        
        internal static string LoginHelper_Password_too_long__Can_t_be_longer_than__0__characters_long_ {
            get { return ResourceManager.GetString("LoginHelper_Password_too_long__Can_t_be_longer_than__0__characters_long_", resourceCulture); }
        }
        
        internal static string LoginHelper_Password_too_short__Must_be_atleast__0__characters_long_ {
            get { return ResourceManager.GetString("LoginHelper_Password_too_short__Must_be_atleast__0__characters_long_", resourceCulture); }
        }
        
        internal static string LoginHelper_Username_can_t_be_empty_ {
            get { return ResourceManager.GetString("LoginHelper_Username_can_t_be_empty_", resourceCulture); }
        }
        
        internal static string LoginHelper_Username_contains_invalid_characters__Use_only_numbers_and_letters_A_Z__small_or_large_ {
            get { return ResourceManager.GetString("LoginHelper_Username_contains_invalid_characters__Use_only_numbers_and_letters_A_Z__small_or_large_", resourceCulture); }
        }
        
        internal static string LoginHelper_Username_too_long__Must_be__0__characters_or_shorter_ {
            get { return ResourceManager.GetString("LoginHelper_Username_too_long__Must_be__0__characters_or_shorter_", resourceCulture); }
        }
        
        internal static string LoginHelper_Username_too_short__Must_be_atleast__0__characters_long_ {
            get { return ResourceManager.GetString("LoginHelper_Username_too_short__Must_be_atleast__0__characters_long_", resourceCulture); }
        }
    }
}
