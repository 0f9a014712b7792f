/*
 * Stores card width, height and PPI plus table mappings, and turns them into a binary form and
 * back. Write emits the three floats, then the mappings, and Read consumes them in that same
 * order. Mappings are duplicated on get and set, so callers never hold the preset's own instance.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Drawing;

using Ai;

namespace Card_Builder.Template_Builder {
	public class Preset {
		private TableMappings Mappings;

		public static Preset FromBytes(byte[] Data) {
			// Null input gives a null preset instead of an exception.
			if (Data == null) { return null; }
			using (var ms = new MemoryStream(Data)) using (var br = new BinaryReader(ms)) {
				return Read(br);
			}
		}
		public byte[] ToBytes() {
			using (var ms = new MemoryStream()) using (var bw = new BinaryWriter(ms)) {
				Write(bw);
				return ms.ToArray();
			}
		}

		public float CardWidth { get; set; }
		public float CardHeight { get; set; }
		public float CardPpi { get; set; }

		/// <summary>
		/// Size times PPI, rounded; the defaults give 750 by 1050 pixels.
		/// </summary>
		public Size CardDimensionsPx { get { return new Size(HelperFunctions.Round(this.CardWidth * this.CardPpi), HelperFunctions.Round(this.CardHeight * this.CardPpi)); } }

		public Preset() {
			CardWidth = 2.5f;
			CardHeight = 3.5f;
			CardPpi = 300.0f;
			Mappings = new TableMappings();
		}

		public TableMappings GetTableMappings() {
			return Mappings.Duplicate();
		}
		public void SetTableMappings(TableMappings Mappings) {
			// Null becomes empty mappings, so Write always has an instance to call.
			if (Mappings == null) {
				this.Mappings = new TableMappings();
				return;
			}
			this.Mappings = Mappings.Duplicate();
		}

		public void Write(BinaryWriter Writer) {
			// Write card size
			Writer.Write(CardWidth);
			Writer.Write(CardHeight);
			Writer.Write(CardPpi);
			// Write mappings
			Mappings.Write(Writer);
		}

		public static Preset Read(BinaryReader Reader) {
			// Read card size
			var CardWidth = Reader.ReadSingle();
			var CardHeight = Reader.ReadSingle();
			var CardPpi = Reader.ReadSingle();
			// Mappings
			var Mappings = TableMappings.Read(Reader);
			// Return
			return new Preset() {
				CardWidth = CardWidth,
				CardHeight = CardHeight,
				CardPpi = CardPpi,
				Mappings = Mappings,
			};
		}
	}
}
