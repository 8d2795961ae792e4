/*
 * Lists four product version kinds, valued Lite 0, Default 1, Pro 2 and Hd 3.
 */
namespace Assets.Scripts.Device
{
    public enum VersionType
    {
        Lite,
        Default,
        Pro,
        Hd
    }
}
