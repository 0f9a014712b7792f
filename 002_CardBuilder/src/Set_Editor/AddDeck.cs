using System;
using System.Windows.Forms;

namespace Card_Builder.Set_Editor
{
    /// <summary>
    /// Asks for the name of a new deck. A name that CanCreateTable refuses is reported and the
    /// dialog stays open: Create sets DialogResult only for an accepted name, since under Mono
    /// setting it closes a modal form at once, even if it is set back to None.
    /// </summary>
    public partial class AddDeck : Form
    {
        private readonly PrintingPress Press;

        public string NewDeckName { get; private set; }

        public AddDeck(PrintingPress Press)
        {
            this.Press = Press;
            InitializeComponent();
        }

        private void AddDeck_Load(object sender, EventArgs e)
        {
            txtName.Text = HelperFunctions.GetNewTableName(txtName.Text, Press.Game, DeckEditor.MetaTableName, DeckEditor.KeyColumn);
            txtName.SelectAll();
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            string errorMessage;
            if (!HelperFunctions.CanCreateTable(txtName.Text, Press.Game, DeckEditor.MetaTableName, DeckEditor.KeyColumn, "deck", out errorMessage))
            {
                MessageBox.Show(errorMessage, "Create Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            NewDeckName = txtName.Text;
            this.DialogResult = DialogResult.OK;
        }
    }
}
