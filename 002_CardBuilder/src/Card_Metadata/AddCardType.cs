using System;
using System.Windows.Forms;

namespace Card_Builder.Card_Metadata
{
    public partial class AddCardType : Form
    {
        private readonly PrintingPress Press;

        public string NewTypeName { get; private set; }

        public AddCardType(PrintingPress Press)
        {
            this.Press = Press;
            InitializeComponent();
        }

        /// <summary>
        /// Proposes a type name not yet used, selected so that typing replaces it.
        /// </summary>
        private void AddCardType_Load(object sender, EventArgs e)
        {
            txtName.Text = HelperFunctions.GetNewTableName(txtName.Text, Press.Game, CardTypes.MetaTableName, CardTypes.KeyColumn);
            txtName.SelectAll();
        }

        /// <summary>
        /// Only a valid name closes the dialog with OK. btnCreate carries no DialogResult: Mono
        /// starts closing a dialog as soon as a button's DialogResult is set, and resetting it to
        /// None in Click does not keep it open there.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            string errorMessage;
            if (!HelperFunctions.CanCreateTable(txtName.Text, Press.Game, CardTypes.MetaTableName, CardTypes.KeyColumn, "type", out errorMessage))
            {
                MessageBox.Show(errorMessage, "Create Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            NewTypeName = txtName.Text;
            this.DialogResult = DialogResult.OK;
        }
    }
}
