/*
 * Lists three model quality levels, valued Nearest 0, Middle 1 and Farest 2.
 */
namespace Assets.Resources.Objects.Helicopters.Scripts
{
    public enum ModelQualityLevel
    {
        Nearest,
        Middle,
        Farest
    }
}
