using System.Drawing;

namespace CustomToolTip
{
    // Allow the custom tooltip to capture the active image
    internal interface IImageTooltipControl
    {
        /// <summary>
        /// Image the tooltip draws for this control as a preview.
        /// </summary>
        Image TooltipImage { get; }
    }
}
