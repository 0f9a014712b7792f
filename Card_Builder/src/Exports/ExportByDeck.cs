/*
 * Lets the user pick a deck, an output folder and whether to export single card images, paper
 * pages or both, and keeps the Export button enabled only while those choices are valid. On load
 * the deck list is bound from the deck metadata table; changing the deck refreshes the default
 * folder, the button state and the card count. On export the highest card PPI among the deck's
 * templates converts the paper size in inches to pixels, and an ExportParams is passed to a modal
 * ExportProgress. The nested DeckExplorer supplies the cards by walking the deck's rows, returning
 * each row once per copy and loading its template and card data when it reaches a new row.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Card_Builder.Card_Metadata;
using Card_Builder.Set_Editor;
using Card_Builder.Template_Builder;

namespace Card_Builder.Exports
{
    public partial class ExportByDeck : Form
    {
        private PrintingPress Press;
        /// <summary>
        /// True while txtBrowse holds the generated folder, so each deck change rewrites it;
        /// cleared once the browse dialog opens on a resolvable path, even if the user then
        /// cancels.
        /// </summary>
        private bool usingDefaultFolder;

        /// <summary>
        /// Press is stored before InitializeComponent so it is available when the Load handler
        /// queries the game database.
        /// </summary>
        public ExportByDeck(PrintingPress Press)
        {
            this.Press = Press;
            InitializeComponent();
        }

        private void ExportByDeck_Load(object sender, EventArgs e)
        {
            lblCardCount.Text = "0 cards";
            txtBrowse.Text = PrintingPress.ExportBasePath;
            usingDefaultFolder = true;

            // Setting chkPaper raises CheckedChanged, which enables the paper size boxes.
            chkPaper.Checked = true;
            chkSingle.Checked = false;

            // ToString uses the current culture, so the separator matches what float.TryParse
            // expects later.
            txtPaperWidth.Text = 8.5.ToString();
            txtPaperHeight.Text = 11.ToString();

            //Determine a list of decks that exist already
            //********************************************
            DataTable decks = Press.Game.ExecuteTable(
                $"SELECT {DeckEditor.IDColumn.AddTableBrackets()}," +
                $" {DeckEditor.KeyColumn.AddTableBrackets()}" +
                $" FROM {DeckEditor.MetaTableName.AddTableBrackets()}"
            );
            // Decks are shown by their key column, which is also the name later passed to
            // DeckEditor lookups through cbDeck.Text.
            cbDeck.DisplayMember = DeckEditor.KeyColumn;
            cbDeck.ValueMember = DeckEditor.IDColumn;
            cbDeck.DataSource = decks;
        }
        
        private void cbDeck_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Update the export folder to match the new deck name
            //***************************************************
            if (usingDefaultFolder)
            {
                // Builds ExportBasePath, then the open file's name without extension, then the
                // deck name with invalid file name characters removed; a deck named "Red/Blue"
                // gives a last folder of "RedBlue". With no file open the empty middle segment is
                // skipped by Path.Combine.
                txtBrowse.Text = Path.Combine(
                    PrintingPress.ExportBasePath,
                    Press.CurrentFile != null
                        ? Path.GetFileNameWithoutExtension(Press.CurrentFile)
                        : "",
                    string.Join("", cbDeck.Text.Split(Path.GetInvalidFileNameChars()))
                );
            }
            ValidateExportButton();
            UpdateCardCount();
        }

        /// <summary>
        /// Counts by the displayed deck name; 1 gives "1 card", 0 or 5 give "0 cards" or "5 cards".
        /// </summary>
        private void UpdateCardCount()
        {
            if (cbDeck.SelectedItem == null)
            {
                lblCardCount.Text = "0 cards";
                return;
            }

            string userFriendlyDeckName = cbDeck.Text;
            int count = DeckEditor.GetCardsInDeck(Press, userFriendlyDeckName);
            lblCardCount.Text = $"{count} card{(count == 1 ? "" : "s")}";
        }

        /// <summary>
        /// Disables first and enables only after every check passes: a deck selected, at least one
        /// output kind, both paper sizes parsing as floats when paper output is on, a folder
        /// GetFullPath accepts, and a deck holding at least one card. It runs on each keystroke in
        /// the size boxes, so each edit queries the deck count.
        /// </summary>
        private void ValidateExportButton()
        {
            btnExport.Enabled = false;
            if (cbDeck.SelectedItem == null)
                return;

            if (!chkPaper.Checked && !chkSingle.Checked)
                return;

            if (chkPaper.Checked)
            {
                if (!float.TryParse(txtPaperWidth.Text, out _))
                    return;

                if (!float.TryParse(txtPaperHeight.Text, out _))
                    return;
            }

            try
            {
                // The resolved path is discarded; only whether GetFullPath throws, as on empty or
                // malformed text, matters.
                string path = Path.GetFullPath(txtBrowse.Text);
            }
            catch
            {
                return;
            }

            //Make sure at least one card to export
            //*************************************
            if (DeckEditor.GetCardsInDeck(Press, cbDeck.Text) <= 0)
                return;

            btnExport.Enabled = true;
        }

        private void chkSingle_CheckedChanged(object sender, EventArgs e)
        {
            ValidateExportButton();
        }

        private void chkPaper_CheckedChanged(object sender, EventArgs e)
        {
            // The size boxes follow the paper checkbox, since they only matter for paper output.
            txtPaperHeight.Enabled = txtPaperWidth.Enabled = chkPaper.Checked;
            ValidateExportButton();
        }

        /// <summary>
        /// Both fields are corrected on each call: "0" or "-3" become "0.1", while unparsable text
        /// such as "abc" is left alone so validation keeps Export disabled. Assigning Text raises
        /// TextChanged, which revalidates.
        /// </summary>
        private void CorrectPaperDimension()
        {
            //Parsable fields below 0.1 are raised to 0.1
            //*******************************************
            if (float.TryParse(txtPaperWidth.Text, out float width))
            {
                width = Math.Max(width, 0.1f);
                txtPaperWidth.Text = width.ToString();
            }

            if (float.TryParse(txtPaperHeight.Text, out float height))
            {
                height = Math.Max(height, 0.1f);
                txtPaperHeight.Text = height.ToString();
            }
        }

        private void txtPaperWidth_TextChanged(object sender, EventArgs e)
        {
            ValidateExportButton();
        }

        private void txtPaperHeight_TextChanged(object sender, EventArgs e)
        {
            ValidateExportButton();
        }

        /// <summary>
        /// Leave, not TextChanged, does the clamping so a user typing "0.5" is not rewritten at the
        /// first "0".
        /// </summary>
        private void txtPaperWidth_Leave(object sender, EventArgs e)
        {
            CorrectPaperDimension();
            ValidateExportButton();
        }

        private void txtPaperHeight_Leave(object sender, EventArgs e)
        {
            CorrectPaperDimension();
            ValidateExportButton();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog browse = new FolderBrowserDialog();//see https://msdn.microsoft.com/en-us/library/system.windows.forms.fileopenfolderbrowserdialog(v=vs.110).aspx
            browse.Description = "Select a save location for the images:";

            //Open browse window to where the text box goes
            try
            {
                // Opens the dialog at the current folder; if the text cannot be resolved the
                // dialog uses its default start and default-folder mode stays on.
                browse.SelectedPath = Path.GetFullPath(txtBrowse.Text);
                usingDefaultFolder = false;
            }
            catch
            {
            }
            browse.ShowNewFolderButton = true;

            if (browse.ShowDialog(this) == DialogResult.OK)
            {
                txtBrowse.Text = browse.SelectedPath;
                ValidateExportButton();
            }
            // Disposed explicitly because the dialog is not in a using block.
            browse.Dispose();
        }

        /// <summary>
        /// Grouping by the template column looks each template up once; presets that no longer
        /// exist are skipped. Returns 0 when the deck is empty or none of its templates resolve.
        /// </summary>
        private float FindMaxPpi(string UserFriendlyDeckName)
        {
            //Find all the distinct templates used by the deck and find the highest PPI one
            //******************************************************************************
            float maxPpi = 0;
            using (Press.Game.CreateConnection())
            using (IReadData results = Press.Game.ExecuteReader(
                $"SELECT {DeckEditor.ContentTableTemplateColumn.AddTableBrackets()}"
                + $" FROM {DeckEditor.GetFullTableName(UserFriendlyDeckName, true).AddTableBrackets()}"
                + $" GROUP BY {DeckEditor.ContentTableTemplateColumn.AddTableBrackets()}"
            ))
            {
                while (results.Read())
                {
                    Preset preset = TemplateBuilder.GetPreset(Press.Game, Convert.ToInt32(results[DeckEditor.ContentTableTemplateColumn]));

                    //Might have orphaned templates or decks
                    //**************************************
                    if (preset == null)
                        continue;

                    maxPpi = Math.Max(maxPpi, preset.CardPpi);
                }
            }

            return maxPpi;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            //Cannot export when null
            //***********************
            if (cbDeck.SelectedItem == null)
                return;

            string deckName = cbDeck.Text;
            // The page is rendered at the sharpest template's density; at 300 PPI an 8.5 by 11
            // inch page becomes 2550 by 3300 pixels.
            float ppi = FindMaxPpi(deckName);

            //Run the export with a progress dialog
            //*************************************
            ExportParams param = new ExportParams
            {
                CardCount = DeckEditor.GetCardsInDeck(Press, deckName),
                PaperWidth = (Convert.ToSingle(txtPaperWidth.Text) * ppi).Round(),
                PaperHeight = (Convert.ToSingle(txtPaperHeight.Text) * ppi).Round(),
                PaperPPI = ppi,
                Template = null,
                Data = new DeckExplorer(Press.Game, deckName),
                PairedConnection = Press.Game.CreateConnection(),
                OpenDirectories = chkOpenDirectory.Checked ? new[] { txtBrowse.Text } : null,
                SingleFilename = Path.Combine(txtBrowse.Text, "Single Cards"),
                PaperFilename = Path.Combine(txtBrowse.Text, "Paper Cards"),
            };
            using (ExportProgress progress = new ExportProgress(Press, param, chkSingle.Checked, chkPaper.Checked)
            {
                StartPosition = FormStartPosition.CenterParent
            })
            {
                // This dialog closes only on an OK result; otherwise it stays open so the user can
                // adjust settings and retry.
                if (progress.ShowDialog() == DialogResult.OK)
                    Close();
            }
        }

        /// <summary>
        /// Presents a deck as a forward-only reader. CurrentDeckElement is the deck row, -1 before
        /// the first Read, and ElementIndex is the copy within that row.
        /// </summary>
        public class DeckExplorer : IReadData, IGetData, IDisposable
        {
            private readonly GameData Game;
            private readonly string UserFriendlyDeckName;

            /// <summary>
            /// Loaded once in the constructor, ordered by template.
            /// </summary>
            private DataTable DeckTable;

            private int CurrentDeckElement;
            private int ElementIndex;

            //Current card info
            private Preset CurrentTemplate;
            /// <summary>
            /// Owned by this reader: disposed when Read moves to another row and in Dispose.
            /// </summary>
            private IGetData CardRow;

            /// <summary>
            /// ExportParams.TemplateColumnName is answered with the loaded template rather than a
            /// card column; every other name is passed through to the current card row.
            /// </summary>
            public object this[string name] => name == ExportParams.TemplateColumnName
                ? CurrentTemplate
                : CardRow[name];

            /// <summary>
            /// Positional access goes straight to the card row and never reaches the template.
            /// </summary>
            public object this[int i] => CardRow[i];

            /// <summary>
            /// For a row whose count column is 3: the call that reaches it loads its data and
            /// returns true with ElementIndex 0, the next two calls raise ElementIndex to 1 and 2
            /// and return true, and the fourth moves on. Before the first Read, or after the last,
            /// CardRow is null and the indexers cannot be used.
            /// </summary>
            public bool Read()
            {
                //Reached end of deck
                //*******************
                if (CurrentDeckElement >= DeckTable.Rows.Count)
                    return false;

                ElementIndex++;
                // The CurrentDeckElement check keeps the first call, at -1, from indexing a row
                // that does not exist.
                if (CurrentDeckElement >= 0 && ElementIndex < Convert.ToInt32(DeckTable.Rows[CurrentDeckElement][DeckEditor.ContentTableCountColumn]))
                    return true;

                //Go to the next card element in the deck
                //***************************************
                ElementIndex = 0;
                CurrentDeckElement++;

                CurrentTemplate = null;
                // The previous row is released before the next is loaded, and cleared so a final
                // Read past the end leaves nothing open.
                CardRow?.Dispose();
                CardRow = null;

                //Reached end of deck
                //*******************
                if (CurrentDeckElement >= DeckTable.Rows.Count)
                    return false;

                DataRow deckElement = DeckTable.Rows[CurrentDeckElement];
                // The card type id names the view, and the card id picks the row within it.
                int cardTypeId = Convert.ToInt32(deckElement[DeckEditor.ContentTableCardTypeColumn]);
                int cardId = Convert.ToInt32(deckElement[DeckEditor.ContentTableCardColumn]);
                int templateId = Convert.ToInt32(deckElement[DeckEditor.ContentTableTemplateColumn]);

                //Load the template and card data
                //*******************************
                string cardTypeName = Convert.ToString(
                    Game.ExecuteScalar(
                        $"SELECT {CardTypes.KeyColumn.AddTableBrackets()}" +
                        $" FROM {CardTypes.MetaTableName.AddTableBrackets()}" +
                        $" WHERE {CardTypes.IDColumn.AddTableBrackets()} = @TypeID",
                        new GameData.QueryParameter("TypeID", cardTypeId)
                    )
                );
                CurrentTemplate = TemplateBuilder.GetPreset(Game, templateId);
                // The type name found by the query above is needed because card rows are fetched
                // by type name, not type id.
                CardRow = CardTypes.GetSingleCardFromFullCardView(Game, cardTypeName, cardId);

                return true;
            }

            public DeckExplorer(GameData Game, string UserFriendlyDeckName)
            {
                this.Game = Game;
                this.UserFriendlyDeckName = UserFriendlyDeckName;
                // Ordering by template keeps cards that share a template consecutive.
                this.DeckTable = Game.ExecuteTable(
                    $"SELECT * FROM {DeckEditor.GetFullTableName(UserFriendlyDeckName, true).AddTableBrackets()}" +
                    $" ORDER BY {DeckEditor.ContentTableTemplateColumn.AddTableBrackets()}"
                );
                CurrentDeckElement = -1;
                ElementIndex = 0;
                CurrentTemplate = null;
                CardRow = null;
            }

            #region IDisposable Support
            private bool disposedValue = false; // To detect redundant calls

            /// <summary>
            /// The disposedValue flag makes repeated calls do nothing; references are dropped even
            /// when disposing is false.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (!disposedValue)
                {
                    if (disposing)
                    {
                        CardRow?.Dispose();
                        CardRow = null;
                    }

                    CurrentTemplate = null;
                    DeckTable = null;
                    
                    disposedValue = true;
                }
            }

            public void Dispose()
            {
                Dispose(true);
            }
            #endregion
        }
    }
}
