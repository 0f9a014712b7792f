/*
 * Shows the cards of one card type in a grid and lets the user add, edit, duplicate, delete and
 * export them, with a live preview of the selected card drawn through a chosen template.
 * CardData_Load builds a chain of refreshers: a full refresh reloads the card types; a card type
 * change reloads the grid and that type's templates; a template change reloads the decoded Preset;
 * a selection change updates button states and the preview. The static Add, Edit, Duplicate and
 * Delete methods build and run the SQL, and the instance wrappers refresh the form and reselect
 * rows afterwards. Grid hover tooltips are handled by static handlers that keep their state in the
 * grid's Tag, and the preview is redrawn lazily in pbPreview_Paint when the regenerateImage flag
 * is set.
 */
using Ai.Control;
using Card_Builder.Card_Metadata;
using Card_Builder.Printing_Press;
using Card_Builder.Set_Editor;
using Card_Builder.Template_Builder;
using Card_Builder.Utilities;
using static Card_Builder.GameData;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ToolTip = Ai.Control.ToolTip;

namespace Card_Builder.Card_Data
{
  public partial class CardData : ChildForm
  {
    /// <summary>
    /// Row index in X and column index in Y, the same layout as CardDataGridViewTag.LastMousedCell;
    /// GetRmbColumn and GetRmbCell range-check both parts before indexing the grid.
    /// </summary>
    private Point LastMousedCell = new Point();
    /// <summary>
    /// Set up in CardData_Load with the same settings (no animation, no auto close, bottom-right)
    /// as the per-grid tooltip that InitializeCardViewTable creates.
    /// </summary>
    private ToolTip ImageTooltip = null;
    /// <summary>
    /// Decoded template for the selected cbTemplate entry, or null when no entry is selected or the
    /// stored data is not a byte array; read by the preview, the add and edit dialogs, the export,
    /// and the grid tooltip through a closure.
    /// </summary>
    private Preset Template = null;
    /// <summary>
    /// Dirty flag: RefreshTemplatePreview sets it and pbPreview_Paint clears it, so the card is
    /// rendered once per request rather than on every paint.
    /// </summary>
    private bool regenerateImage = false;
    /// <summary>
    /// Largest side in pixels for tooltip images, used both to scale stored images and to size the
    /// template preview drawn on hover.
    /// </summary>
    public const int TooltipSideSize = 200;


    #region Constructors

    public CardData(
      PrintingPress Press
    )
      : base(Press)
    {
      InitializeComponent();
    }

    #endregion

    #region Initialization

    /// <summary>
    /// The order of registration sets the dependency graph: each AddDependent returns a Refresher
    /// that is attached to a control event, so a change to that control re-runs its node and every
    /// node added under it.
    /// </summary>
    private void CardData_Load(
      object sender,
      EventArgs e
    )
    {
      ImageTooltip = new ToolTip();
      ImageTooltip.AnimationSpeed = 0;
      ImageTooltip.EnableAutoClose = false;
      ImageTooltip.Location = ToolTipLocation.BottomRight;

      // A full refresh first reloads the card type list; the nodes added below then run in turn
      // from that list.
      RootRefresher.OnRefresh += MainRefresher;

      // The template refresher is registered twice, under the root and under the template node, so
      // the Preset is reloaded both on a full refresh and when the user picks another template.
      RootRefresher.AddDependent(RefreshTemplate_Refresher);
      Refresher cbCardType_RefreshCallback = RootRefresher.AddDependent(cbCardType_Refresher);
      cbCardType.SelectedIndexChanged += cbCardType_RefreshCallback;
      // Hangs under the card type node because a card type change rebinds cbTemplate, which must
      // then update the export menu item.
      Refresher cbTemplate_RefreshCallback = cbCardType_RefreshCallback.AddDependent(cbTemplate_Refresher);
      cbTemplate.SelectedIndexChanged += cbTemplate_RefreshCallback;
      cbTemplate_RefreshCallback.AddDependent(RefreshTemplate_Refresher);
      // Selection handling also hangs under the card type node, since switching types rebinds the
      // grid and replaces its selection.
      Refresher dgvCardView_RefreshCallback = cbCardType_RefreshCallback.AddDependent(dgvCardView_Refresher);
      cdvCardData.SelectionChanged += dgvCardView_RefreshCallback;
    }

    /// <summary>
    /// Bound in the designer to the Close item, which carries the Ctrl+W shortcut.
    /// </summary>
    private void closeToolStripMenuItem_Click(
      object sender,
      EventArgs e
    )
    {
      Close();
    }

    #endregion

    #region Refreshing Data

    /// <summary>
    /// Rebinds cbCardType to all card types ordered by their key column; DisplayMember and
    /// ValueMember are set before DataSource so the list is bound with the right display and value
    /// columns from the start.
    /// </summary>
    private void MainRefresher(
      object sender,
      EventArgs e
    )
    {
      using (ControlPersist.Get(cbCardType, null))
      {
        DataTable CardTypesList = PrintingPress.Game.ExecuteTable(
          "SELECT " + HelperFunctions.AddTableBrackets(CardTypes.KeyColumn) + "" +
          ", " + HelperFunctions.AddTableBrackets(CardTypes.IDColumn) +
          " FROM " + HelperFunctions.AddTableBrackets(CardTypes.MetaTableName) +
          " ORDER BY " + HelperFunctions.AddTableBrackets(CardTypes.KeyColumn)
        );
        cbCardType.DisplayMember = CardTypes.KeyColumn;
        cbCardType.ValueMember = CardTypes.IDColumn;
        cbCardType.DataSource = CardTypesList;
      }
    }

    /// <summary>
    /// Clears Template first, so every early return leaves it null, and every path ends in
    /// RefreshTemplatePreview. With SelectedValue 3, the data column of template ID 3 is read; a
    /// byte array is decoded with Preset.FromBytes, while null or DBNull leaves Template null and
    /// the preview blank.
    /// </summary>
    private void RefreshTemplate_Refresher(
      object sender,
      EventArgs e
    )
    {
      Template = null;
      if (cbTemplate.SelectedItem == null)
      {
        RefreshTemplatePreview();
        return;
      }

      int TemplateID = Convert.ToInt32(cbTemplate.SelectedValue);
      object data = PrintingPress.Game.ExecuteScalar(
        "SELECT " + HelperFunctions.AddTableBrackets(TemplateBuilder.DataColumn)
        + " FROM " + HelperFunctions.AddTableBrackets(TemplateBuilder.MetaTableName)
        + " WHERE " + HelperFunctions.AddTableBrackets(TemplateBuilder.IDColumn) + " = @ID",
        new QueryParameter("ID", TemplateID)
      );

      if (!(data is byte[]))
      {
        RefreshTemplatePreview();
        return;
      }
      Template = Preset.FromBytes((byte[])data);
      RefreshTemplatePreview();
    }

    /// <summary>
    /// With no card type name, disables every card action, empties the grid and unbinds cbTemplate.
    /// Otherwise it reloads the grid, enables adding only when the grid has columns, loads this
    /// type's templates and selects the type's default template.
    /// </summary>
    private void cbCardType_Refresher(
      object sender,
      EventArgs e
    )
    {
      string CardTypeName = cbCardType.Text;
      // Convert.ToInt32 turns a null SelectedValue into 0, so this is read before the empty-name
      // check without failing.
      int CTTableID = Convert.ToInt32(cbCardType.SelectedValue);
      if (string.IsNullOrEmpty(CardTypeName))
      {
        cardsToolStripMenuItem.Enabled
        = btnAdd.Enabled
        = addToolStripMenuItem.Enabled
        = cdvCardData.Enabled
        = cbTemplate.Enabled
        = false;

        cdvCardData.Clear();
        cbTemplate.DataSource = null;
        return;
      }
      cbTemplate.Enabled = cdvCardData.Enabled = true;
      // The lambda is passed instead of the current value so that grid tooltips read Template at
      // hover time, after later template changes.
      cdvCardData.Refresh(this.Game, CardTypeName, () => Template);
      if (cdvCardData.HasColumns)
      {
        addToolStripMenuItem.Enabled
        = cardsToolStripMenuItem.Enabled
        = btnAdd.Enabled
        = true;
      }
      else
      {
        addToolStripMenuItem.Enabled
        = cardsToolStripMenuItem.Enabled
        = btnAdd.Enabled
        = false;
      }

      DataTable TemplateList = PrintingPress.Game.ExecuteTable(
        "SELECT " + HelperFunctions.AddTableBrackets(TemplateBuilder.IDColumn) + "" +
        ", " + HelperFunctions.AddTableBrackets(TemplateBuilder.KeyColumn) +
        " FROM " + HelperFunctions.AddTableBrackets(TemplateBuilder.MetaTableName) +
        " WHERE " + HelperFunctions.AddTableBrackets(TemplateBuilder.CardTypeTableColumn) + " = @CTTable" +
        " ORDER BY " + HelperFunctions.AddTableBrackets(TemplateBuilder.KeyColumn) + "",
        null,
        new QueryParameter("CTTable", CTTableID)
      );

      // Default template ID from the card type's metadata row; it may be null or DBNull, and
      // SelectTemplate handles both.
      object DefaultTemplate = PrintingPress.Game.ExecuteScalar(
        "SELECT " + HelperFunctions.AddTableBrackets(CardTypes.DefaultTemplateColumn) +
      " FROM " + HelperFunctions.AddTableBrackets(CardTypes.MetaTableName) +
      " WHERE " + HelperFunctions.AddTableBrackets(CardTypes.IDColumn) + " = @CtId",
        new QueryParameter("CtId", CTTableID)
      );

      cbTemplate.DisplayMember = TemplateBuilder.KeyColumn;
      cbTemplate.ValueMember = TemplateBuilder.IDColumn;
      cbTemplate.DataSource = TemplateList;
      SelectTemplate(DefaultTemplate);
    }

    /// <summary>
    /// Runs after cbTemplate changes, so export is enabled only while a template is selected.
    /// </summary>
    private void cbTemplate_Refresher(
      object sender,
      EventArgs e
    )
    {
      RefreshExtractToImageMenuItem();
    }

    /// <summary>
    /// Edit needs exactly one selected row; duplicate and delete need at least one. For example,
    /// three selected rows disable edit and enable the other two actions.
    /// </summary>
    private void dgvCardView_Refresher(
      object sender,
      EventArgs e
    )
    {
      btnEdit.Enabled
        = editToolStripMenuItem.Enabled
        = cdvCardData.SelectedRows.Count == 1;
      btnDuplicate.Enabled
        = duplicateToolStripMenuItem.Enabled
        = btnDelete.Enabled
        = deleteToolStripMenuItem.Enabled
        = cdvCardData.SelectedRows.Count > 0;

      RefreshExtractToImageMenuItem();

      RefreshTemplatePreview();
    }

    protected override void OnRefreshData(
      Action AfterRefresh = null
    )
    {
      base.OnRefreshData(AfterRefresh);
    }

    #endregion

    #region IPersistState

    /// <summary>
    /// Setting -1 and then 0 forces SelectedIndexChanged to fire even when the index is already 0,
    /// so the card type chain runs on first load.
    /// </summary>
    protected override void FirstLoad()
    {
      base.FirstLoad();
      if (cbCardType.Items.Count > 0)
      {
        cbCardType.SelectedIndex = -1;
        cbCardType.SelectedIndex = 0;
      }
    }

    /// <summary>
    /// Writes the card type index after the base state; OnReadState must read the values in the
    /// same order.
    /// </summary>
    protected override void OnWriteState(
      BinaryWriter Writer
    )
    {
      base.OnWriteState(Writer);
      Writer.Write(cbCardType.SelectedIndex);
    }

    /// <summary>
    /// Applies the saved index through AddResolution, after a refresh has repopulated cbCardType.
    /// The count check skips an index that no longer exists, and a saved -1 passes the check and
    /// clears the selection.
    /// </summary>
    protected override void OnReadState(
      BinaryReader Reader
    )
    {
      base.OnReadState(Reader);
      int SelectedCardType = Reader.ReadInt32();

      RootRefresher.AddResolution(() =>
      {
        if (SelectedCardType < cbCardType.Items.Count)
          cbCardType.SelectedIndex = SelectedCardType;
      });
    }

    #endregion

    #region Controls

    private void cbCardType_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Selects the item whose ValueMember equals TemplateID, otherwise the first item, or -1 for an
    /// empty list. With item IDs [2, 7, 9]: ID 7 selects index 1, ID 5 selects index 0, and null or
    /// DBNull also selects index 0.
    /// </summary>
    private void SelectTemplate(
      object TemplateID
    )
    {
      // Set the CB to the given tabel ID
      if (TemplateID == null || TemplateID == DBNull.Value)
      {
        if (cbTemplate.Items.Count > 0)
        {
          cbTemplate.SelectedIndex = 0;
          return;
        }
        else
        {
          cbTemplate.SelectedIndex = -1;
          return;
        }
      }
      int TemplateIDI = Convert.ToInt32(TemplateID);
      for (int i = 0; i < cbTemplate.Items.Count; i++)
      {
        // Items are DataRowView because cbTemplate is bound to a DataTable in
        // cbCardType_Refresher.
        DataRowView rv = cbTemplate.Items[i] as DataRowView;
        int id = Convert.ToInt32(rv[cbTemplate.ValueMember]);
        if (TemplateIDI == id)
        {
          cbTemplate.SelectedIndex = i;
          return;
        }
      }
      if (cbTemplate.Items.Count > 0)
      {
        cbTemplate.SelectedIndex = 0;
        return;
      }
      else
      {
        cbTemplate.SelectedIndex = -1;
        return;
      }
    }

    private void cbTemplate_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    private void SetDefaultTemplate()
    {

    }

    #endregion

    #region Functions

    public static bool AddCard(
      PrintingPress Press,
      Preset Template,
      Form Form,
      string UserFriendlyTableName,
      int TableID,
      out int CardID
    )
    {
      // Stays -1 on every path that returns false.
      CardID = -1;

      AddCard ac = new AddCard(Press, Template, UserFriendlyTableName, TableID, AddEditMode.Add);
      ac.StartPosition = FormStartPosition.CenterParent;
      DialogResult dr = ac.ShowDialog(Form);
      if (dr != DialogResult.OK)
      {
        return false;
      }
      if (ac.Columns.Count <= 0)
      {
        return false;
      }

      List<QueryParameter> queryParams = new List<QueryParameter>();
      StringBuilder sb = new StringBuilder();
      sb.Append("INSERT INTO ");
      sb.Append(CardTypes.GetFullTableName(UserFriendlyTableName, true));
      sb.Append(" (");
      bool first = true;
      foreach (string colName in ac.Columns)
      {
        if (first)
        {
          first = false;
        }
        else
        {
          sb.Append(", ");
        }
        sb.Append(HelperFunctions.AddTableBrackets(colName));
      }
      sb.Append(") VALUES (");
      int counter = 0;
      // Walks ac.Columns in the same order as the column-name loop, so the nth column pairs with
      // @param n.
      foreach (string colName in ac.Columns)
      {
        if (counter != 0)
        {
          sb.Append(", ");
        }
        sb.Append("@param" + counter);
        queryParams.Add(
          new QueryParameter("param" + counter, ac.GetData(colName))
        );
        counter++;
      }
      sb.Append(");");

      // The insert and last_insert_rowid run inside one CreateConnection scope; in SQLite,
      // last_insert_rowid reports the latest insert on the same connection.
      using (Press.Game.CreateConnection())
      {
        Press.Game.ExecuteNonQuery(
          sb.ToString(),
          queryParams.ToArray()
        );

        CardID = Convert.ToInt32(
          Press.Game.ExecuteScalar("SELECT last_insert_rowid();")
        );
      }

      return true;
    }

    /// <summary>
    /// On success, refreshes the data and selects the new card in the callback, which runs after
    /// the grid has been rebound.
    /// </summary>
    private void AddCard()
    {
      if (AddCard(PrintingPress, Template, this, cbCardType.Text, Convert.ToInt32(cbCardType.SelectedValue), out int NewCardID))
      {
        this.RefreshData(() =>
          cdvCardData.SelectCardRowByID(NewCardID)
        );
      }
    }

    public static bool EditCard(
      PrintingPress Press,
      Preset Template,
      Form Form,
      string UserFriendlyTableName,
      int TableID,
      DataRow PreFillRow
    )
    {
      AddCard ac = new AddCard(Press, Template, UserFriendlyTableName, TableID, AddEditMode.Edit);
      ac.StartPosition = FormStartPosition.CenterParent;
      ac.PreFilledRow = PreFillRow;
      DialogResult dr = ac.ShowDialog(Form);
      if (dr != DialogResult.OK)
      {
        return false;
      }
      if (ac.Columns.Count <= 0)
      {
        return false;
      }

      List<QueryParameter> queryParams = new List<QueryParameter>();
      StringBuilder sb = new StringBuilder();
      sb.Append("UPDATE ");
      sb.Append(CardTypes.GetFullTableName(UserFriendlyTableName, true));
      sb.Append(" SET ");
      int counter = 0;
      foreach (string colName in ac.Columns)
      {
        if (counter != 0)
        {
          sb.Append(", ");
        }
        sb.Append(HelperFunctions.AddTableBrackets(colName));
        sb.Append(" = @param" + counter);
        queryParams.Add(
          new QueryParameter("param" + counter, ac.GetData(colName))
        );
        counter++;
      }

      sb.Append(" WHERE ");
      sb.Append(HelperFunctions.AddTableBrackets(CardTypes.IDColumn));
      sb.Append(" = @ID");
      queryParams.Add(
        new QueryParameter("ID", PreFillRow[CardTypes.IDColumn])
      );

      Press.Game.ExecuteNonQuery(
        sb.ToString(),
        queryParams.ToArray()
      );
      return true;
    }

    /// <summary>
    /// Only the first selected row is edited. The row is re-read with SELECT * from the card table,
    /// so the dialog is filled from the table's own columns rather than from grid cells; a row that
    /// no longer exists ends the edit silently.
    /// </summary>
    private void EditCard()
    {
      string CardTypeName = cbCardType.Text;
      int CTTableID = Convert.ToInt32(cbCardType.SelectedValue);
      if (cdvCardData.SelectedRows.Count <= 0)
      {
        return;
      }
      int ID = Convert.ToInt32(
        cdvCardData.SelectedRows[0].Cells[CardTypes.IDColumn].Value
      );
      DataTable PreFillData = Game.ExecuteTable(
        "SELECT * FROM " + CardTypes.GetFullTableName(CardTypeName, true) +
        " WHERE " + HelperFunctions.AddTableBrackets(CardTypes.IDColumn) + " = @ID",
        null,
        new QueryParameter("ID", ID)
      );
      if (PreFillData.Rows.Count <= 0)
      {
        return;
      }
      if (EditCard(PrintingPress, Template, this, CardTypeName, CTTableID, PreFillData.Rows[0]))
      {
        this.RefreshData(() =>
          cdvCardData.SelectCardRowByID(ID)
        );
      }
    }

    /// <summary>
    /// An empty ID set returns true without a query. IDs {4, 9} become "4, 9", and the column list
    /// comes from each schema row's ColumnName except the ID column, so one INSERT … SELECT copies
    /// every selected row and the database assigns the new IDs.
    /// </summary>
    public static bool DuplicateCards(
      PrintingPress Press,
      string UserFriendlyTableName,
      ICollection<int> RowIDs
    )
    {
      if (RowIDs.Count <= 0)
      {
        return true;
      }
      string IDList = "";
      foreach (int i in RowIDs)
      {
        if (IDList != "")
        {
          IDList += ", ";
        }
        IDList += i;
      }
      DataTable BasisTable = Press.Game.ExecuteTableSchema(
        CardTypes.GetFullTableName(UserFriendlyTableName, true)
      );
      string ColList = "";
      foreach (DataRow BasisRow in BasisTable.Rows)
      {
        if (Convert.ToString(BasisRow["ColumnName"]) == CardTypes.IDColumn)
        {
          continue;
        }
        if (ColList != "")
        {
          ColList += ", ";
        }
        ColList += HelperFunctions.AddTableBrackets(Convert.ToString(BasisRow["ColumnName"]));
      }
      Press.Game.ExecuteNonQuery(
        "INSERT INTO " + CardTypes.GetFullTableName(UserFriendlyTableName, true) +
        "(" + ColList + ")" +
        " SELECT " + ColList +
        " FROM " + CardTypes.GetFullTableName(UserFriendlyTableName, true) +
        " WHERE " + HelperFunctions.AddTableBrackets(CardTypes.IDColumn) + " IN (" + IDList + ");"
      );
      return true;
    }

    /// <summary>
    /// After the refresh, reselects the rows whose IDs were copied.
    /// </summary>
    private void DuplicateCards()
    {
      List<int> Ids = new List<int>();
      foreach (DataGridViewRow row in cdvCardData.SelectedRows)
      {
        Ids.Add(
          Convert.ToInt32(row.Cells[CardTypes.IDColumn].Value)
        );
      }
      if (DuplicateCards(PrintingPress, cbCardType.Text, Ids))
      {
        this.RefreshData(() =>
          cdvCardData.SelectCardRowByID(Ids)
        );
      }
    }

    /// <summary>
    /// Asks for confirmation, and a second time only when a deck entry uses one of the cards;
    /// ShowPrompt false skips both questions. The card rows are deleted first, then the deck
    /// entries that refer to those IDs, through DeckEditor.DeleteCardsFromCardID.
    /// </summary>
    public static bool DeleteCards(
      PrintingPress Press,
      string UserFriendlyTableName,
      ICollection<int> RowIDs,
      bool ShowPrompt = true
    )
    {
      if (RowIDs.Count <= 0)
      {
        return true;
      }
      if (ShowPrompt)
      {
        if (MessageBox.Show(
          string.Format("Are you sure you want to delete {0} cards(s)?", RowIDs.Count),
          "Confirm Delete",
          MessageBoxButtons.YesNo,
          MessageBoxIcon.Question
        ) == DialogResult.No)
        {
          return false;
        }
        // Because && short-circuits, the second message box appears only when AreEntriesUsingCard
        // returns true.
        if (
          DeckEditor.AreEntriesUsingCard(Press, RowIDs)
          &&
          MessageBox.Show(
            string.Format("Are you REALLY sure you want to delete these cards(s)? At least one card is in a deck."),
          "Really Confirm Delete",
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Question
          ) == DialogResult.No
        )
        {
          return false;
        }
      }

      string IDList = "";
      foreach (int i in RowIDs)
      {
        if (IDList != "")
        {
          IDList += ", ";
        }
        IDList += i;
      }
      Press.Game.ExecuteNonQuery(
        "DELETE FROM " + CardTypes.GetFullTableName(UserFriendlyTableName, true) +
        " WHERE " + HelperFunctions.AddTableBrackets(CardTypes.IDColumn) + " IN (" + IDList + ");"
      );

      DeckEditor.DeleteCardsFromCardID(Press, RowIDs);
      return true;
    }

    /// <summary>
    /// Records the lowest selected row index so that a neighbouring row can be selected after the
    /// delete. Deleting rows 3 and 5 selects index 2 after the refresh; deleting row 0 gives
    /// Max(-1, 0) = 0, which is then capped at the last row.
    /// </summary>
    private void DeleteCards()
    {
      int minSelectedIndex = int.MaxValue;
      List<int> Ids = new List<int>();
      foreach (DataGridViewRow row in cdvCardData.SelectedRows)
      {
        Ids.Add(
          Convert.ToInt32(row.Cells[CardTypes.IDColumn].Value)
        );
        minSelectedIndex = Math.Min(minSelectedIndex, row.Index);
      }
      if (DeleteCards(PrintingPress, cbCardType.Text, Ids))
      {
        this.RefreshData(() =>
        {
          if (minSelectedIndex != int.MaxValue)
          {
            minSelectedIndex = Math.Max(minSelectedIndex - 1, 0);
            minSelectedIndex = Math.Min(minSelectedIndex, cdvCardData.Rows.Count - 1);
            cdvCardData.SelectCardRowByIndex(minSelectedIndex, true);
          }
        });
      }
    }

    #endregion

    #region Events

    private void btnAdd_Click(object sender, EventArgs e)
    {
      AddCard();
    }

    private void addToolStripMenuItem_Click(object sender, EventArgs e)
    {
      AddCard();
    }

    private void btnEdit_Click(object sender, EventArgs e)
    {
      EditCard();
    }

    private void editToolStripMenuItem_Click(object sender, EventArgs e)
    {
      EditCard();
    }

    /// <summary>
    /// Only a left double-click on a data row edits; header clicks give RowIndex -1 and are
    /// ignored. The clicked row is selected first because EditCard uses the first selected row.
    /// </summary>
    private void dgvCardData_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      if (e.Button != MouseButtons.Left)
      {
        return;
      }
      if (e.RowIndex >= 0)
      {
        cdvCardData.SelectCardRowByIndex(e.RowIndex, false);
        EditCard();
      }
    }

    private void editToolStripMenuItem1_Click(object sender, EventArgs e)
    {
      EditCard();
    }

    private void btnDuplicate_Click(object sender, EventArgs e)
    {
      DuplicateCards();
    }

    private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
    {
      DuplicateCards();
    }

    private void duplicateToolStripMenuItem1_Click(object sender, EventArgs e)
    {
      DuplicateCards();
    }

    private void btnDelete_Click(object sender, EventArgs e)
    {
      DeleteCards();
    }

    private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
    {
      DeleteCards();
    }

    private void deleteToolStripMenuItem1_Click(object sender, EventArgs e)
    {
      DeleteCards();
    }

    /// <summary>
    /// Exports the selected cards to a chosen folder through ExportProgress; a path that
    /// GetFullPath rejects ends the export silently. The same folder is passed as the directory,
    /// single-file and paper file names.
    /// </summary>
    private void extractToImageToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Pick a base location
      if (cdvCardData.SelectedRows.Count <= 0)
      {
        return;
      }
      FolderBrowserDialog fbd = new FolderBrowserDialog();
      fbd.Description = "Select Export Location";
      fbd.ShowNewFolderButton = true;
      if (fbd.ShowDialog() != DialogResult.OK)
      {
        return;
      }
      string path;
      try
      {
        path = Path.GetFullPath(fbd.SelectedPath);
      }
      catch
      {
        return;
      }

      // Get all cards
      Connection pairedConnection = PrintingPress.Game.CreateConnection();
      // The connection is created before the reader and handed to ExportProgress with it as
      // PairedConnection.
      string TableType = cbCardType.Text;
      List<QueryParameter> queryParams = new List<QueryParameter>();

      ColumnCollection cols;
      string FullQuery = CardTypes.GetFullCardViewQuery(PrintingPress.Game, TableType, false, out cols);
      StringBuilder idWhereQuery = new StringBuilder();
      int paramCounter = 0;
      foreach (DataGridViewRow row in cdvCardData.SelectedRows)
      {
        if (idWhereQuery.Length > 0)
        {
          idWhereQuery.Append(", ");
        }
        idWhereQuery.Append("@params" + paramCounter);
        queryParams.Add(new QueryParameter("params" + paramCounter, row.Cells[CardTypes.IDColumn].Value));
        paramCounter++;
      }

      // Filters the full card view to the selection, for example SELECT * FROM (<view>) a WHERE
      // a.ID IN (@params0, @params1), with one parameter per selected row.
      FullQuery = "SELECT * FROM (" + FullQuery + ") a"
        + " WHERE a." + HelperFunctions.AddTableBrackets(CardTypes.IDColumn) + " IN (" + idWhereQuery.ToString() + ")";
      IReadData Reader = PrintingPress.Game.ExecuteReader(FullQuery, queryParams.ToArray());

      ExportProgress ep = new ExportProgress(PrintingPress, new ExportParams()
      {
        CardCount = cdvCardData.SelectedRows.Count,
        PaperWidth = 0,
        PaperHeight = 0,
        Template = this.Template,
        Data = Reader,
        PairedConnection = pairedConnection,
        OpenDirectories = new string[] { path },
        SingleFilename = path,
        PaperFilename = path
      }, true, false);
      ep.StartPosition = FormStartPosition.CenterParent;
      ep.ShowDialog(this);
    }

    #endregion

    #region Card Data Grid View Members

    /// <summary>
    /// Per-grid state kept in DataGridView.Tag, which lets the static handlers serve any grid
    /// without instance fields; LastMousedCell holds the row in X and the column in Y.
    /// </summary>
    private class CardDataGridViewTag
    {
      public GameData GameData { get; set; }
      public string UserFriendlyName { get; set; }
      public ColumnCollection Columns { get; set; }
      public ToolTip Tooltip { get; set; }
      public Point LastMousedCell { get; set; }

      public Func<Preset> GetTemplate { get; set; }
    }

    /// <summary>
    /// Handlers are removed before they are added, so repeated calls leave exactly one subscription
    /// of each. Columns are built by hand from the ColumnCollection: image columns zoom and raise
    /// the row template height to 48 pixels, otherwise rows are 22 pixels. The data must include a
    /// column named CardTypes.IDColumn, which is hidden after binding.
    /// </summary>
    public static void InitializeCardViewTable(GameData Game, string UserFriendlyTypeName, DataGridView GridView, Func<Preset> FetchTemplateFunction)
    {
      GridView.CellFormatting -= CardDataGridView_CellFormatting;
      GridView.CellFormatting += CardDataGridView_CellFormatting;

      GridView.MouseEnter -= CardDataGridView_MouseEnter;
      GridView.MouseEnter += CardDataGridView_MouseEnter;
      GridView.MouseLeave -= CardDataGridView_MouseLeave;
      GridView.MouseLeave += CardDataGridView_MouseLeave;

      // CellMouseLeave reuses the MouseLeave handler, since both only clear the tooltip.
      GridView.CellMouseLeave -= CardDataGridView_MouseLeave;
      GridView.CellMouseLeave += CardDataGridView_MouseLeave;
      GridView.CellMouseEnter -= CardDataGridView_CellMouseEnter;
      GridView.CellMouseEnter += CardDataGridView_CellMouseEnter;

      GridView.AutoGenerateColumns = false;
      GridView.AllowUserToAddRows = false;
      GridView.AllowUserToDeleteRows = false;
      GridView.AllowUserToResizeRows = false;
      GridView.AllowUserToResizeColumns = true;
      GridView.AllowUserToOrderColumns = false;
      GridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
      GridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      GridView.ReadOnly = true;
      GridView.RowHeadersVisible = false;
      GridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

      CardDataGridViewTag dgvTag = new CardDataGridViewTag();
      ColumnCollection cols;
      DataTable Data = CardTypes.GetFullCardView(Game, UserFriendlyTypeName, true, out cols);
      dgvTag.GameData = Game;
      dgvTag.UserFriendlyName = UserFriendlyTypeName;
      dgvTag.Columns = cols;
      dgvTag.GetTemplate = FetchTemplateFunction;
      dgvTag.Tooltip = new ToolTip();
      dgvTag.Tooltip.AnimationSpeed = 0;
      dgvTag.Tooltip.EnableAutoClose = false;
      dgvTag.Tooltip.Location = ToolTipLocation.BottomRight;

      // The previous tag's tooltip is detached, hidden and disposed before the new tag replaces
      // it.
      if (GridView.Tag is CardDataGridViewTag old_tag)
      {
        ToolTip tt = old_tag.Tooltip;
        if (tt != null)
        {
          tt.SetToolTip(GridView, null);
          tt.SetToolTipImage(GridView, null);
          tt.SetToolTipTitle(GridView, null);
          tt.hide();
          tt.Dispose();
        }
      }
      GridView.Tag = dgvTag;
      GridView.Columns.Clear();
      GridView.DataSource = null;
      GridView.ScrollToFirstColumn();
      bool HasImageColumns = false;
      foreach (ColumnData cd in cols)
      {
        DataGridViewColumn col;
        if (cd.IsImageColumn)
        {
          // The false argument marks the values as images rather than icons.
          col = new DataGridViewImageColumn(false);
          (col as DataGridViewImageColumn).ImageLayout = DataGridViewImageCellLayout.Zoom;
          HasImageColumns = true;
        }
        else
        {
          col = new DataGridViewTextBoxColumn();
        }
        // Name and DataPropertyName are both the display name, so binding uses the DataTable
        // columns, and GetTooltipImage can map a grid column back to its ColumnData by name.
        col.Name = col.DataPropertyName = cd.DisplayName;
        GridView.Columns.Add(col);
      }
      if (HasImageColumns)
      {
        GridView.RowTemplate.Height = 48;
      }
      else
      {
        GridView.RowTemplate.Height = 22;
      }
      GridView.DataSource = Data;
      GridView.Columns[CardTypes.IDColumn].Visible = false;
    }

    /// <summary>
    /// ClearTooltip runs while the tag is still attached, because it finds the tooltip through the
    /// tag. Only CellFormatting is unsubscribed here; the mouse handlers stay attached but return
    /// early once Tag is null.
    /// </summary>
    public static void ClearCardViewTable(DataGridView GridView)
    {
      GridView.AutoGenerateColumns = false;
      // The tag's tooltip and its image are released before the tag is dropped.
      ClearTooltip(GridView);
      (GridView.Tag as CardDataGridViewTag)?.Tooltip?.Dispose();
      GridView.Tag = null;
      GridView.RowTemplate.Height = 22;
      GridView.Columns.Clear();
      GridView.DataSource = null;
      GridView.ScrollToFirstColumn();
      GridView.CellFormatting -= CardDataGridView_CellFormatting;
    }

    /// <summary>
    /// Image.FromStream needs its stream to stay open, so the decoded image is copied into a new
    /// Bitmap that outlives both usings. A null MaxSideSize keeps the original size; the caller
    /// owns the returned image.
    /// </summary>
    internal static Image GetImageFromBytes(byte[] Data, int? MaxSideSize)
    {
      using (MemoryStream ms = new MemoryStream(Data))
      {
        using (Image originalImage = Image.FromStream(ms))
        {
          Size dimensions = MaxSideSize.HasValue ? HelperFunctions.Resize(originalImage.Size, MaxSideSize.Value, true) : originalImage.Size;
          return new Bitmap(originalImage, dimensions);
        }
      }
    }

    /// <summary>
    /// Grid image cells show a placeholder icon (see FormatCell), so the real bytes for this column
    /// are fetched from the database by the row's primary key; any missing tag, column, key or
    /// value returns null.
    /// </summary>
    private static Image GetTooltipImage(DataGridView dgv, int Column, int Row, bool SizeToTooltip)
    {
      // First make sure that this data is an image
      if (GetImageCell(dgv, Column, Row) == null)
      {
        return null;
      }

      CardDataGridViewTag Tag = dgv.Tag as CardDataGridViewTag;
      if (Tag == null)
      {
        return null;
      }

      ColumnCollection cols = Tag.Columns;
      if (cols == null)
      {
        return null;
      }

      ColumnData cd = cols[dgv.Columns[Column].Name];
      ColumnData cdid = cols.PrimaryKeyColumn;
      if (cd == null || cdid == null)
      {
        return null;
      }

      object val = null;
      if (val == null || val == DBNull.Value)
      {
        object idobj = dgv.Rows[Row].Cells[cdid.DisplayName].Value;
        if (idobj == null || idobj == DBNull.Value)
        {
          return null;
        }
        int id = Convert.ToInt32(idobj);
        val = CardTypes.GetScalarFromFullCardView(Tag.GameData, Tag.UserFriendlyName, cd.DisplayName, cdid.DisplayName, id);
      }

      if (val is byte[])
      {
        return GetImageFromBytes((byte[])val, SizeToTooltip ? TooltipSideSize : (int?)null);
      }
      return null;
    }

    /// <summary>
    /// Shows DefaultCardIcon in every image cell instead of the stored image; real images are
    /// loaded only on hover. The reference comparison skips cells that already hold the icon, and
    /// the bounds check covers header and out-of-range indices.
    /// </summary>
    private static void FormatCell(DataGridView dgv, object Value, int RowIndex, int ColumnIndex, DataGridViewCellFormattingEventArgs e)
    {
      if (dgv == null || ColumnIndex < 0 || RowIndex < 0 || ColumnIndex >= dgv.Columns.Count || RowIndex >= dgv.Rows.Count)
      {
        return;
      }
      if (e.DesiredType == typeof(Image) && dgv.Rows[RowIndex].Cells[ColumnIndex] is DataGridViewImageCell && e.Value != Properties.Resources.DefaultCardIcon)
      {
        e.FormattingApplied = true;
        e.Value = Properties.Resources.DefaultCardIcon;
      }
    }

    private static void CardDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      FormatCell(sender as DataGridView, e.Value, e.RowIndex, e.ColumnIndex, e);
    }

    /// <summary>
    /// Records the hovered cell. An image cell shows its stored image or the "No Image" title. Any
    /// other cell renders a preview of the row's card with the current template at TooltipSideSize;
    /// if rendering throws, the bitmap is disposed and the tooltip cleared, and without a template
    /// the tooltip is just cleared.
    /// </summary>
    private static void CardDataGridView_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
    {
      DataGridView dgv = sender as DataGridView;
      if (dgv == null)
      {
        return;
      }
      CardDataGridViewTag Tag = dgv.Tag as CardDataGridViewTag;
      if (Tag == null)
      {
        return;
      }
      if (e.RowIndex < 0 || e.ColumnIndex < 0)
      {
        return;
      }
      Tag.LastMousedCell = new Point(e.RowIndex, e.ColumnIndex);

      if (GetImageCell(dgv, e.ColumnIndex, e.RowIndex) != null)
      {
        Image img = GetTooltipImage(dgv, e.ColumnIndex, e.RowIndex, true);
        if (img != null)
        {
          Tag.Tooltip.SetToolTipTitle(dgv, "");
          Tag.Tooltip.SetToolTipImage(dgv, img);
          Tag.Tooltip.show(dgv);
        }
        else
        {
          Tag.Tooltip.SetToolTipTitle(dgv, "No Image");
          Tag.Tooltip.SetToolTipImage(dgv, null);
          Tag.Tooltip.show(dgv);
        }
      }
      else
      {
        if (Tag.GetTemplate != null)
        {
          Preset template = Tag.GetTemplate();
          if (template != null)
          {
            Image img = null;
            try
            {
              Size sz = HelperFunctions.Resize(template.CardDimensionsPx, TooltipSideSize, false);
              img = new Bitmap(sz.Width, sz.Height);
              CardPainter.DrawPreviewCard(Tag.GameData, Tag.UserFriendlyName, template, CardPainter.RenderParameters.Performance, Convert.ToInt32(dgv.Rows[e.RowIndex].Cells[CardTypes.IDColumn].Value), img);
            }
            catch
            {
              img?.Dispose();
              ClearTooltip(dgv);
              return;
            }
            Tag.Tooltip.SetToolTipTitle(dgv, "");
            Tag.Tooltip.SetToolTipImage(dgv, img);
            Tag.Tooltip.show(dgv);
            return;
          }
        }
        ClearTooltip(dgv);
      }
    }

    /// <summary>
    /// Reads the current image before detaching it, so it can be disposed once the tooltip no
    /// longer refers to it.
    /// </summary>
    private static void ClearTooltip(DataGridView dgv)
    {
      if (dgv == null)
      {
        return;
      }
      CardDataGridViewTag Tag = dgv.Tag as CardDataGridViewTag;
      if (Tag == null)
      {
        return;
      }
      ToolTip tt = Tag.Tooltip;
      if (tt == null)
      {
        return;
      }
      Image old_img = tt.GetToolTipImage(dgv);
      tt.hide();
      tt.SetToolTipImage(dgv, null);
      if (old_img != null)
      {
        old_img.Dispose();
        old_img = null;
      }
    }

    private static void CardDataGridView_MouseEnter(
      object sender,
      EventArgs e
    )
    {
      ClearTooltip(sender as DataGridView);
    }

    private static void CardDataGridView_MouseLeave(object sender, EventArgs e)
    {
      ClearTooltip(sender as DataGridView);
    }

    /// <summary>
    /// Y is the column part of LastMousedCell.
    /// </summary>
    private string GetRmbColumn()
    {
      if (LastMousedCell.Y >= 0 && LastMousedCell.Y < cdvCardData.Columns.Count)
      {
        return cdvCardData.Columns[LastMousedCell.Y].Name;
      }
      return null;
    }

    private DataGridViewCell GetRmbCell()
    {
      if (LastMousedCell.Y >= 0 && LastMousedCell.Y < cdvCardData.Columns.Count
          && LastMousedCell.X >= 0 && LastMousedCell.X < cdvCardData.Rows.Count)
      {
        return cdvCardData[LastMousedCell.Y, LastMousedCell.X];
      }
      return null;
    }

    private static DataGridViewImageCell GetImageCell(DataGridView dgv, int Column, int Row)
    {
      if (Column >= 0 && Column < dgv.Columns.Count && Row >= 0 && Row < dgv.Rows.Count)
      {
        return dgv[Column, Row] as DataGridViewImageCell;
      }
      return null;
    }

    #endregion

    private void dgvCardData_SelectionChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Export needs both a selected card and a selected template.
    /// </summary>
    private void RefreshExtractToImageMenuItem()
    {
      extractToImageToolStripMenuItem.Enabled = cdvCardData.SelectedRows.Count > 0 && cbTemplate.SelectedItem != null;
    }

    /// <summary>
    /// Detaches the image before disposing it, so the PictureBox never paints a disposed image.
    /// </summary>
    private void ClearPreviewImage()
    {
      Image i = pbPreview.Image;
      pbPreview.Image = null;
      if (i != null)
      {
        i.Dispose();
      }
    }

    /// <summary>
    /// Only marks the preview dirty and invalidates; several calls before the next paint lead to
    /// one render.
    /// </summary>
    private void RefreshTemplatePreview()
    {
      regenerateImage = true;
      pbPreview.Invalidate();
    }

    /// <summary>
    /// A right-click on an unselected row replaces the selection, or adds to it when Shift or Ctrl
    /// is held; then the context menu opens with Edit enabled only for a single selection. A
    /// right-click outside the data rows hides the menu.
    /// </summary>
    private void dgvCardData_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
    {
      if (e.Button != MouseButtons.Right)
      {
        return;
      }
      int RowIndex = e.RowIndex;
      if (RowIndex >= 0)
      {
        var Row = cdvCardData.Rows[RowIndex];
        if (!cdvCardData.SelectedRows.Contains(Row))
        {
          if ((ModifierKeys & (Keys.Shift | Keys.Control)) == 0)
          {
            cdvCardData.ClearSelection();
          }
          Row.Selected = true;
        }
        editToolStripMenuItem1.Enabled = cdvCardData.SelectedRows.Count == 1;
        cmsCardMenu.Show(Cursor.Position);
        cmsCardMenu.Visible = true;
      }
      else
      {
        cmsCardMenu.Visible = false;
      }
    }

    /// <summary>
    /// Clears the flag before drawing, so assigning pbPreview.Image, which causes another paint,
    /// does not render again. The first selected card is drawn at a size scaled to the picture box,
    /// and the previous image is disposed first.
    /// </summary>
    private void pbPreview_Paint(object sender, PaintEventArgs e)
    {
      if (!regenerateImage)
      {
        return;
      }
      regenerateImage = false;
      if (cdvCardData.SelectedRows.Count > 0 && !string.IsNullOrWhiteSpace(cbCardType.Text) && Template != null)
      {
        ClearPreviewImage();
        Size DrawSize = HelperFunctions.Resize(Template.CardDimensionsPx, pbPreview.Size, false);
        Image img = new Bitmap(DrawSize.Width, DrawSize.Height);
        Card_Builder.Utilities.CardPainter.DrawPreviewCard(PrintingPress.Game, cbCardType.Text, Template, Utilities.CardPainter.RenderParameters.Performance, Convert.ToInt32(cdvCardData.SelectedRows[0].Cells[CardTypes.IDColumn].Value), img);
        pbPreview.Image = img;
      }
      else
      {
        ClearPreviewImage();
      }
    }

    /// <summary>
    /// Layout fires on resize, so the preview is rendered again at the new size.
    /// </summary>
    private void pbPreview_Layout(object sender, LayoutEventArgs e)
    {
      RefreshTemplatePreview();
    }

    /// <summary>
    /// Disposes the last preview bitmap when the form closes.
    /// </summary>
    private void CardData_FormClosed(object sender, FormClosedEventArgs e)
    {
      ClearPreviewImage();
    }

    private void whatIsThisWindowToolStripMenuItem_Click(object sender, EventArgs e)
    {
      PrintingPress.OpenDocumentation("cardData");
    }
  }
}
