/*
 * Immutable value carrying a width, a height, a PPI value and an Image, all set once by the
 * constructor.
 */
using System.Drawing;

namespace Card_Builder.Template_Builder
{
	public struct PictureBoxParams
	{
		public readonly float WidthIn;
		public readonly float HeightIn;
		public readonly Image Image;
		public readonly float PPI;

		public PictureBoxParams(float WidthIn, float HeightIn, float PPI, Image Image)
		{
			this.WidthIn = WidthIn;
			this.HeightIn = HeightIn;
			this.PPI = PPI;
			this.Image = Image;
		}
	}
}
