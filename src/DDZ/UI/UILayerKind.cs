/*
 * Enumerates UI layer kinds; kPopup is its only member.
 */
namespace DDZ.UI
{
    public enum UILayerKind
    {
        kPopup,
    }
}
