/*
 * Two modes, Add or Edit; Add is zero and so the default.
 */
namespace Card_Builder.Utilities
{
    public enum AddEditMode
    {
        Add = 0,
        Edit
    }
}
