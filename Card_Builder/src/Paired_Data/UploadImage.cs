using System;
using System.Windows.Forms;

namespace Card_Builder.Paired_Data {
	/// <summary>
	/// Lets the user pick an image file or drop one (or image bytes dragged from another cell) on
	/// the preview. OK gives the image's bytes in Data.
	/// </summary>
	public partial class UploadImage : Form {
		public byte[] Data { get; private set; }

		public UploadImage() {
			InitializeComponent();
			lblHint.Text = "Drop an image here or browse for a file (" + string.Join(", ", HelperFunctions.ValidImageExtensions) + ").";
		}

		/// <summary>
		/// Shows the image and keeps its bytes; bytes that are not an image are refused.
		/// </summary>
		private void SetData(byte[] NewData) {
			if (NewData == null) {
				return;
			}
			try {
				var Preview = Card_Data.CardData.GetImageFromBytes(NewData, null);
				if (pbImage.Image != null) {
					pbImage.Image.Dispose();
				}
				pbImage.Image = Preview;
			} catch (ArgumentException) {
				MessageBox.Show("Cannot upload image; the file is not an image.", "Upload Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			Data = NewData;
			btnOK.Enabled = true;
		}

		private void btnBrowse_Click(object sender, EventArgs e) {
			string File = HelperFunctions.GetImageFilenameFromUser(this);
			if (File != null) {
				SetData(HelperFunctions.GetFileBytes(File, true));
			}
		}

		private void pbImage_DragEnter(object sender, DragEventArgs e) {
			object DropData;
			e.Effect = PairedData.ValidateImageDragData(e, true, out DropData) ? DragDropEffects.Copy : DragDropEffects.None;
		}

		private void pbImage_DragDrop(object sender, DragEventArgs e) {
			object DropData;
			if (PairedData.ValidateImageDragData(e, true, out DropData)) {
				SetData(DropData is string ? HelperFunctions.GetFileBytes((string)DropData, true) : DropData as byte[]);
			}
		}
	}
}
