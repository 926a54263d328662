/*
 * Lists arb type names in a combo box and forwards data rows to the embedded calculator control.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Objects;


namespace ValnoLor.Client.Forms
{
    public partial class CalculatorForm : Form
    {
        public CalculatorForm()
        {
            InitializeComponent();
            Init();
       }

        private void Init()
        {
            string[] names = Enum.GetNames(typeof(ArbTypeID));
            foreach (string name in names)
            {
                // Names ending in "R", and "Unknown", are left out of the list.
                if (name.EndsWith("R") || name == "Unknown")
                    continue;
                comboArbTypes.Items.Add(name);
            }
            // Throws if every name was filtered out, because index 0 then does not exist.
            comboArbTypes.SelectedIndex = 0;
            calculatorControl1.SetArb();
        }

        public void SetArb(DataRow row)
        {
            calculatorControl1.SetArb(row);
        }
    }
}
