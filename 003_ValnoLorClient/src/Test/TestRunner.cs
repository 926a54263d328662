using System.Linq;
using System.Windows.Forms;
using ValnoLor.Common;

namespace ValnoLor.Client.Test
{
    /// <summary>
    /// Puts the program in the state its forms expect before a test, and closes what a test
    /// left open.
    /// </summary>
    static class TestRunner
    {
        public static void SetUpNUnit()
        {
            Localization.SetCurrentCultureToEnglish();
            Properties.Settings.Current.Init();
        }

        public static void TearDown()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Close();
        }
    }
}
