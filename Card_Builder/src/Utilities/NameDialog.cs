using System;
using System.Windows.Forms;

namespace Card_Builder.Utilities
{
    /// <summary>
    /// Asks for the name of a new table (a card type, deck or paired data table) and accepts it
    /// only when HelperFunctions.CanCreateTable does; a refused name is reported and the dialog
    /// stays open. A renamed table may keep its current name.
    /// </summary>
    public partial class NameDialog : Form
    {
        private readonly PrintingPress Press;
        private readonly string MetaTableName, KeyColumn, TypeWord, CurrentName;

        protected string AcceptedName { get; private set; }

        protected NameDialog(PrintingPress Press, string MetaTableName, string KeyColumn, string TypeWord, string Title, string DefaultName, string CurrentName = null)
        {
            this.Press = Press;
            this.MetaTableName = MetaTableName;
            this.KeyColumn = KeyColumn;
            this.TypeWord = TypeWord;
            this.CurrentName = CurrentName;
            InitializeComponent();
            Text = Title;
            // A new table starts from a free name, a renamed one from its current name. Selecting
            // the text lets typing replace it.
            txtName.Text = CurrentName ?? HelperFunctions.GetNewTableName(DefaultName, Press.Game, MetaTableName, KeyColumn);
            txtName.SelectAll();
            if (CurrentName != null)
                btnCreate.Text = "Rename";
        }

        /// <summary>
        /// Only a valid name closes the dialog with OK. btnCreate carries no DialogResult: Mono
        /// starts closing a dialog as soon as a button's DialogResult is set, and resetting it to
        /// None in Click does not keep it open there.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            string errorMessage;
            if (txtName.Text != CurrentName && !HelperFunctions.CanCreateTable(txtName.Text, Press.Game, MetaTableName, KeyColumn, TypeWord, out errorMessage))
            {
                MessageBox.Show(errorMessage, "Name Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            AcceptedName = txtName.Text;
            this.DialogResult = DialogResult.OK;
        }
    }
}
