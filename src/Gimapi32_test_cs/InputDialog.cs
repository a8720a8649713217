/*
 * Modal prompt that shows the given text above a text box, closes through its OK or Cancel
 * button's DialogResult, and returns the typed text from GetText.
 */
using System.Windows.Forms;

namespace Gimapi32_test_cs
{
    public partial class InputDialog : Form
    {
        #region ClassConstructor
        public InputDialog(string aPrompt)
        {
            InitializeComponent();
            uiPromptLabel.Text = aPrompt;
        }
        #endregion

        public string GetText()
        {
            return uiInputTextBox.Text;
        }
    }
}
