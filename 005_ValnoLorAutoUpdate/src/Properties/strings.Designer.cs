using System.Resources;
using System.Runtime.CompilerServices;

namespace ValnoLor.AutoUpdate.Properties
{
    /// <summary>
    /// The texts of strings.resx, in the thread's UI language.
    /// </summary>
    internal static class strings
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager("ValnoLor.AutoUpdate.Properties.strings", typeof(strings).Assembly);

        private static string Get([CallerMemberName] string key = null)
        {
            return ResourceManager.GetString(key);
        }

        internal static string AutoUpdateForm_A_new_version_is_available_ { get { return Get(); } }
        internal static string AutoUpdateForm_Checking_for_new_version___ { get { return Get(); } }
        internal static string AutoUpdateForm_Could_not_check_for_new_version__try_again_later { get { return Get(); } }
        internal static string AutoUpdateForm_Error_when_updating { get { return Get(); } }
        internal static string AutoUpdateForm_Installing_the_latest_version_is_recommended { get { return Get(); } }
        internal static string AutoUpdateForm_Press_install_to_upgrade_to_latest_version { get { return Get(); } }
        internal static string AutoUpdateForm_This_update_is_required_Do_you_really_want_to_quit { get { return Get(); } }
        internal static string AutoUpdateForm_Update { get { return Get(); } }
        internal static string AutoUpdateForm_Update_required { get { return Get(); } }
        internal static string AutoUpdateForm_You_have_the_latest_version { get { return Get(); } }
    }
}
