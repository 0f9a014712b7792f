/*
 * Placement and image stretching options; each first member is set to zero, making it the enum's
 * default.
 */
namespace Card_Builder.Template_Builder
{
    public enum ContentPositioningHorizontal
    {
        Left = 0,
        Center,
        Right
    }

    public enum ContentPositioningVertical
    {
        Top = 0,
        Middle,
        Bottom
    }
    public enum ImageStretching
    {
        MaintainAspectRatio = 0,
        StretchToFit
    }
}
