using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Card_Builder.Template_Builder;
using Card_Builder.Utilities;

namespace Card_Builder
{
    public class ExportParams
    {
        public string SingleFilename
        {
            get;
            set;
        }

        public string PaperFilename
        {
            get;
            set;
        }

        public string[] OpenDirectories
        {
            get;
            set;
        }

        public int PaperWidth
        {
            get;
            set;
        }

        public int PaperHeight
        {
            get;
            set;
        }

        public float PaperPPI
        {
            get;
            set;
        }

        public int CardCount
        {
            get;
            set;
        }

        public IReadData Data
        {
            get;
            set;
        }

        public GameData.Connection PairedConnection
        {
            get;
            set;
        }

        public Preset Template
        {
            get;
            set;
        }

        /// <summary>
        /// Column read from each data row to pick a per-card template.
        /// </summary>
        public const string TemplateColumnName = "PPSys_Template_Col";
    }

    /// <summary>
    /// Shows the progress of a card export.
    /// </summary>
    public partial class ExportProgress : Form
    {
        /// <summary>
        /// The printing press
        /// </summary>
        private PrintingPress Press;

        /// <summary>
        /// The export params
        /// </summary>
        private ExportParams ExportParams;

        /// <summary>
        /// The export single
        /// </summary>
        private readonly bool ExportSingle;
        /// <summary>
        /// The export paper
        /// </summary>
        private readonly bool ExportPaper;

        /// <summary>
        /// The cards drawn
        /// </summary>
        private int cardsDrawn;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportProgress" /> class.
        /// </summary>
        /// <param name="press">The press.</param>
        /// <param name="Params">The parameters.</param>
        /// <param name="ExportSingle">if set to <c>true</c> [export single].</param>
        /// <param name="ExportPaper">if set to <c>true</c> [export paper].</param>
        public ExportProgress(PrintingPress Press, ExportParams Params, bool ExportSingle, bool ExportPaper)
        {
            InitializeComponent();

            this.Press = Press;
            this.ExportParams = Params;
            this.ExportSingle = ExportSingle;
            this.ExportPaper = ExportPaper;

            cardsDrawn = 0;
        }

        /// <summary>
        /// Handles the Load event of the ExportProgress control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void ExportProgress_Load(object sender, EventArgs e)
        {
            // The export runs on the BackgroundWorker thread. Progress and completion handlers run
            // back on the UI thread.
            bwExportTask.RunWorkerAsync();
        }

        /// <summary>
        /// The small name of the single card image output
        /// </summary>
        private static string GetSingleImageFilename(int index)
        {
            // For example, index 0 gives "s0.png".
            return "s" + index + ".png";
        }

        /// <summary>
        /// The small name of the paper output
        /// </summary>
        private static string GetPaperImageFilename(int index)
        {
            return "p" + index + ".png";
        }

        /// <summary>
        /// Exports the data
        /// </summary>
        private void Export(DoWorkEventArgs e)
        {
            // With neither output selected, nothing is written and completion reports 0 cards.
            if (!ExportSingle && !ExportPaper)
                return;

            // Get the directories
            DirectoryInfo singleFolder = null;
            DirectoryInfo paperFolder = null;

            if (ExportSingle)
            {
                singleFolder = new DirectoryInfo(ExportParams.SingleFilename);
                if (!singleFolder.Exists)
                    singleFolder.Create();
            }

            if (ExportPaper)
            {
                paperFolder = new DirectoryInfo(ExportParams.PaperFilename);
                if (!paperFolder.Exists)
                    paperFolder.Create();
            }

            // Collect data from parameters
            int cardCount = ExportParams.CardCount;

            // Even if the image sizes differ, we can keep resusing the same bitmap
            Bitmap currentCard = null;
            Graphics currentCardG = null;

            // The paper itself is also readily reusable
            Bitmap paper = null;
            Graphics paperG = null;
            Rectangle currentPosition = Rectangle.Empty;
            Rectangle fill = Rectangle.Empty;
            int currentSheet = 0;

            if (ExportPaper)
            {
                // Create the paper
                paper = new Bitmap(ExportParams.PaperWidth, ExportParams.PaperHeight);
                // The paper PPI is stored in the sheet PNG so it prints at the intended physical
                // size.
                paper.SetResolution(ExportParams.PaperPPI, ExportParams.PaperPPI);
                paperG = Graphics.FromImage(paper);
            }

            // Loop through each card and save it
            IReadData dataReader = ExportParams.Data;
            // Starts at -1 so the first row is index 0. The index advances even for skipped rows,
            // so single-card file names follow the data row and can have gaps.
            int cardIndex = -1;
            while (dataReader.Read())
            {
                cardIndex++;

                // If we are suppose to cancel, exit
                if (bwExportTask.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }

                // I know stupid assign and then check
                Preset template = ExportParams.Template;
                try
                {
                    // A row may carry its own template, as a Preset or as serialized bytes. If the
                    // column is missing or the read throws, the default template is kept.
                    var templateObj = dataReader[ExportParams.TemplateColumnName];
                    if (templateObj is Preset)
                        template = templateObj as Preset;
                    else if (templateObj is byte[])
                        template = Preset.FromBytes(templateObj as byte[]);

                }
                catch { }

                // Rows with no usable template are skipped and are not counted in cardsDrawn.
                if (template == null)
                    continue;

                // Go through the process of drawing a single card:
                // Setup the current card bitmap if it doesn't exist or its size is wrong
                if (currentCard == null || currentCard.Width != template.CardDimensionsPx.Width || currentCard.Height != template.CardDimensionsPx.Height)
                {
                    // Delete if present
                    if (currentCardG != null)
                        currentCardG.Dispose();
                    if (currentCard != null)
                        currentCard.Dispose();
                    currentCard = null;
                    currentCardG = null;

                    try
                    {
                        currentCard = new Bitmap(template.CardDimensionsPx.Width, template.CardDimensionsPx.Height);
                    }
                    catch
                    {
                        MessageBox.Show("Cannot create image; the images might be too large to be contructed.", 
                            "Image Creation Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                        break;
                    }
                    currentCardG = Graphics.FromImage(currentCard);
                }

                // Render the card
                CardPainter.DrawPreviewCard(Press.Game, template, 
                    CardPainter.RenderParameters.HighQuality, dataReader, currentCard);

                // Save the image
                if (ExportPaper)
                {
                    // Taken before the position moves. Rectangle.Empty means no card has been
                    // placed on the current sheet yet, because the position is reset to Empty
                    // after each save.
                    bool paperExportEmpty = currentPosition == Rectangle.Empty;

                    // Only the first sheet is cleared here. Later sheets are cleared right after
                    // the previous one is saved.
                    if (paperExportEmpty && currentSheet == 0)
                    {
                        paperG.Clear(Color.White);
                    }

                    // Size on paper comes from the card's size in inches times the paper PPI, not
                    // from the rendered bitmap's pixel size. DrawImage scales the card into this
                    // rectangle.
                    Size cardSize = new Size(HelperFunctions.Round(template.CardWidth * ExportParams.PaperPPI), HelperFunctions.Round(template.CardHeight * ExportParams.PaperPPI));

                    // Check if we should go to the next line
                    if (currentPosition.Right + cardSize.Width > ExportParams.PaperWidth)
                    {
                        currentPosition.X = currentPosition.Width = 0;
                        currentPosition.Y = currentPosition.Bottom;
                        // We need this step since we add the current height to the "new" position (vs the removed space). The height
                        // is always the *height* of this card. So to make sure the card isn't drawn a mult. of the current height
                        // lower than it should be, we make it smaller.
                        currentPosition.Height = 0;
                    }
                    else
                    {
                        currentPosition.X = currentPosition.Right;
                    }

                    // Check if we should create a new sheet (to go in the next y line won't fit).
                    if (currentPosition.Top + cardSize.Height > ExportParams.PaperHeight)
                    {
                        currentPosition = Rectangle.Empty;

                        // Reset if we haven't exported yet
                        if (!paperExportEmpty)
                        {
                            // Save and move on.
                            using (var crop = paper.Clone(fill, paper.PixelFormat))
                                crop.Save(Path.Combine(paperFolder.FullName, GetPaperImageFilename(currentSheet)), ImageFormat.Png);

                            currentSheet++;

                            // Clear
                            paperG.Clear(Color.White);  
                        }

                        // The used-area extent starts again for each new sheet.
                        fill = Rectangle.Empty;
                    }

                    // Update the card size (do NOT swap width if we need to move AROUND y
                    currentPosition.Height = cardSize.Height;
                    currentPosition.Width = cardSize.Width;

                    // Make sure the image fills the rectangle if it doesn't make it (avoid the PNG searching for borders)
                    fill.Width = Math.Max(fill.Width, currentPosition.Right);
                    fill.Height = Math.Max(fill.Height, currentPosition.Bottom);

                    // Draw the card
                    paperG.DrawImage(currentCard, currentPosition);
                }

                try
                {
                    if (ExportSingle)
                    {
                        // Save the image with the right resolution
                        // The card's own PPI is set only for the saved PNG's resolution, on a
                        // copy, because the same bitmap is reused for later cards and its
                        // resolution changes how they are drawn. (Under Mono a new bitmap
                        // reports 0, which SetResolution refuses, so it cannot be restored.)
                        using (Bitmap copy = (Bitmap)currentCard.Clone())
                        {
                            copy.SetResolution(template.CardPpi, template.CardPpi);
                            copy.Save(Path.Combine(singleFolder.FullName, GetSingleImageFilename(cardIndex)), ImageFormat.Png);
                        }
                    }
                }
                catch
                {
                    MessageBox.Show($"Error saving image {cardIndex}.", "Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    break;
                }

                // Report progress
                int progress = HelperFunctions.Round(((float)(cardIndex + 1) / cardCount) * 100);
                string status = $"Wrote file ({cardIndex + 1} of {cardCount})...";
                cardsDrawn++;
                // A failure to report progress is ignored so that it does not stop the export.
                try
                {
                    bwExportTask.ReportProgress(progress, status);
                }
                catch { }
            }


            // Save the remaining paper
            if (ExportPaper)
            {
                // The last, partly filled sheet is saved only if a card was placed on it after the
                // previous save, and only when the export was not cancelled.
                if (!e.Cancel && !(currentPosition == Rectangle.Empty))
                {
                    using (var crop = paper.Clone(fill, paper.PixelFormat))
                        crop.Save(Path.Combine(paperFolder.FullName, GetPaperImageFilename(currentSheet)), ImageFormat.Png);
                }

                paperG.Dispose();
                paper.Dispose();
            }

            // Clean up
            if (currentCardG != null)
                currentCardG.Dispose();
            currentCardG = null;

            if (currentCard != null)
                currentCard.Dispose();
            currentCard = null;
        }

        /// <summary>
        /// Handles the DoWork event of the bwExportTask control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DoWorkEventArgs" /> instance containing the event data.</param>
        private void bwExportTask_DoWork(object sender, DoWorkEventArgs e)
        {
            Export(e);
        }

        /// <summary>
        /// Handles the ProgressChanged event of the bwExportTask control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ProgressChangedEventArgs" /> instance containing the event data.</param>
        private void bwExportTask_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            HelperFunctions.SetProgressNoAnimation(pbProgress, e.ProgressPercentage);
            lblStatus.Text = e.UserState as string;
        }

        /// <summary>
        /// Handles the RunWorkerCompleted event of the bwExportTask control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RunWorkerCompletedEventArgs" /> instance containing the event data.</param>
        private void bwExportTask_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancelled reflects the e.Cancel set in Export, either from the Cancel button or
            // after a save error. An exception thrown by Export is reported and ends it the same way.
            if (e.Error != null)
                MessageBox.Show(this, "The export failed: " + e.Error.Message, "Export Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            if (e.Cancelled || e.Error != null)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
            else
            {
                DialogResult = DialogResult.OK;
                Close();

                if (ExportParams.OpenDirectories != null)
                {
                    foreach (var dir in ExportParams.OpenDirectories)
                    {
                        try
                        {
                            System.Diagnostics.Process.Start(dir);
                        }
                        catch
                        {
                            // Mono 6.6 and later no longer hand a folder to the desktop here
                            // (mono/mono#17204), so it goes to xdg-open, the Linux desktop's opener.
                            try
                            {
                                System.Diagnostics.Process.Start("xdg-open", "\"" + dir + "\"");
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                string message = cardsDrawn.ToString();
                message += " card";
                message += cardsDrawn == 1 ? "" : "s";
                message += " saved successfully.";

                MessageBox.Show(this, message, "Completed", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // The data reader and connection are disposed on both the cancel and success paths, so
            // each export run uses them only once.
            if (ExportParams != null && ExportParams.Data != null)
            {
                ExportParams.Data.Dispose();
                ExportParams.Data = null;
            }
            if (ExportParams != null && ExportParams.PairedConnection != null)
            {
                ExportParams.PairedConnection.Dispose();
                ExportParams.PairedConnection = null;
            }
        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // CancelAsync only sets CancellationPending. The worker checks it at the start of each
            // row, so the card in progress still finishes after the dialog closes.
            bwExportTask.CancelAsync();
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Handles the FormClosed event of the ExportProgress control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FormClosedEventArgs" /> instance containing the event data.</param>
        private void ExportProgress_FormClosed(object sender, FormClosedEventArgs e)
        {
        }
    }
}
