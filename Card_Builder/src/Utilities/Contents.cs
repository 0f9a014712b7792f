/*
 * Content kinds Text and Image; Text, being zero, is the default.
 */
namespace Card_Builder.Utilities
{
    public enum Contents
    {
        Text = 0,
        Image
    }
}
