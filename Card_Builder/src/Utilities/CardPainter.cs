using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using Card_Builder.Card_Metadata;
using Card_Builder.Template_Builder;

namespace Card_Builder.Utilities
{
	/// <summary>
	/// Draws a card from its template and its data. Each field's value is the card's column named
	/// like the field (FieldContent.DisplayName, as in the full card view), drawn into the field's
	/// rectangle scaled to the output image.
	/// </summary>
	public static class CardPainter
	{
		/// <summary>
		/// Drawing quality: HighQuality for exported images, Performance for on-screen previews.
		/// </summary>
		public class RenderParameters
		{
			public static readonly RenderParameters HighQuality = new RenderParameters(SmoothingMode.AntiAlias, InterpolationMode.HighQualityBicubic, TextRenderingHint.AntiAliasGridFit);
			public static readonly RenderParameters Performance = new RenderParameters(SmoothingMode.HighSpeed, InterpolationMode.Low, TextRenderingHint.SystemDefault);

			private readonly SmoothingMode Smoothing;
			private readonly InterpolationMode Interpolation;
			private readonly TextRenderingHint TextRendering;

			private RenderParameters(SmoothingMode Smoothing, InterpolationMode Interpolation, TextRenderingHint TextRendering)
			{
				this.Smoothing = Smoothing;
				this.Interpolation = Interpolation;
				this.TextRendering = TextRendering;
			}

			public void Apply(Graphics Graphics)
			{
				Graphics.SmoothingMode = Smoothing;
				Graphics.InterpolationMode = Interpolation;
				Graphics.TextRenderingHint = TextRendering;
			}
		}

		public static void DrawPreviewCard(GameData Game, Preset Template, RenderParameters Parameters, IGetData Card, Image Output)
		{
			DrawCard(Template, Parameters, Card, -1, null, -1, Output);
		}

		public static void DrawPreviewCard(GameData Game, string UserFriendlyCardTypeName, Preset Template, RenderParameters Parameters, int CardID, Image Output)
		{
			DrawCard(Game, UserFriendlyCardTypeName, Template, Parameters, CardID, -1, null, -1, Output);
		}

		/// <summary>
		/// The backdrop of the field dialog: the card without the field being edited (-1 leaves
		/// every field in).
		/// </summary>
		public static void DrawPreviewCardWithoutElement(GameData Game, string UserFriendlyCardTypeName, Preset Template, RenderParameters Parameters, int CardID, int ExcludedFieldIndex, Image Output)
		{
			DrawCard(Game, UserFriendlyCardTypeName, Template, Parameters, CardID, ExcludedFieldIndex, null, -1, Output);
		}

		/// <summary>
		/// The card with the selected field's rectangle filled with HighlightBrush (-1 selects none).
		/// </summary>
		public static void DrawPreviewCardWithSelection(GameData Game, string UserFriendlyCardTypeName, Preset Template, RenderParameters Parameters, int CardID, Brush HighlightBrush, int SelectedFieldIndex, Image Output)
		{
			DrawCard(Game, UserFriendlyCardTypeName, Template, Parameters, CardID, -1, HighlightBrush, SelectedFieldIndex, Output);
		}

		private static void DrawCard(GameData Game, string UserFriendlyCardTypeName, Preset Template, RenderParameters Parameters, int CardID, int ExcludedFieldIndex, Brush HighlightBrush, int SelectedFieldIndex, Image Output)
		{
			// A card that no longer exists comes back null and leaves a blank card.
			using (IGetData card = CardTypes.GetSingleCardFromFullCardView(Game, UserFriendlyCardTypeName, CardID))
			{
				DrawCard(Template, Parameters, card, ExcludedFieldIndex, HighlightBrush, SelectedFieldIndex, Output);
			}
		}

		/// <summary>
		/// The output is reused from card to card, so it is cleared to the white of a blank card
		/// first. Index 0 is the top of the field list, where new fields go, so the fields are
		/// drawn from the last up and the top field ends up over the others.
		/// </summary>
		private static void DrawCard(Preset Template, RenderParameters Parameters, IGetData Card, int ExcludedFieldIndex, Brush HighlightBrush, int SelectedFieldIndex, Image Output)
		{
			IList<FieldContent> fields = Template.GetTableMappings().GetMappings(TemplateBuilder.MappingName);
			// Fonts are sized for the card at its full pixel size.
			float scaling = Math.Min((float)Output.Width / Template.CardDimensionsPx.Width, (float)Output.Height / Template.CardDimensionsPx.Height);
			using (Graphics graphics = Graphics.FromImage(Output))
			{
				Parameters.Apply(graphics);
				graphics.Clear(Color.White);
				for (int i = fields.Count - 1; i >= 0; i--)
				{
					if (i != ExcludedFieldIndex)
						DrawField(graphics, fields[i], Card?[fields[i].DisplayName], fields[i].GetContentLocationImage(Output), scaling);
				}
				if (SelectedFieldIndex >= 0)
					graphics.FillRectangle(HighlightBrush, fields[SelectedFieldIndex].GetContentLocationImage(Output));
			}
		}

		private static void DrawField(Graphics Graphics, FieldContent Field, object Value, Rectangle Location, float Scaling)
		{
			if (Value == null || Value == DBNull.Value)
				return;
			StringAlignment horizontal = HelperFunctions.AlignmentFromPositioning(Field.HorizontalPositioning);
			StringAlignment vertical = HelperFunctions.AlignmentFromPositioning(Field.VerticalPositioning);
			byte[] imageData = Value as byte[];
			if (imageData != null)
			{
				using (MemoryStream stream = new MemoryStream(imageData))
				using (Image image = Image.FromStream(stream))
				{
					if (Field.MaintainAspectRatio)
					{
						// Near, Center and Far are 0, 1 and 2: none, half or all of the spare room
						// goes before the image.
						Size fitted = HelperFunctions.Resize(image.Size, Location.Size, true);
						Location = new Rectangle(
							Location.X + (Location.Width - fitted.Width) * (int)horizontal / 2,
							Location.Y + (Location.Height - fitted.Height) * (int)vertical / 2,
							fitted.Width, fitted.Height);
					}
					Graphics.DrawImage(image, Location);
				}
				return;
			}
			using (Font font = HelperFunctions.CreateResizedFont(Field.Font ?? SystemFonts.DefaultFont, Scaling))
			using (Brush brush = new SolidBrush(Field.Color))
			using (StringFormat format = new StringFormat() { Alignment = horizontal, LineAlignment = vertical })
			{
				Graphics.DrawString(Convert.ToString(Value), font, brush, Location, format);
			}
		}
	}
}
