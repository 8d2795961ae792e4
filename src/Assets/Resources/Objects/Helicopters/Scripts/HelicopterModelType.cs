/*
 * Enumerates the sixteen helicopter models. Members take default values, so Md500 is 0 and At99 is
 * 15.
 */
namespace Assets.Resources.Objects.Helicopters.Scripts
{
    public enum HelicopterModelType
    {
        Md500,
        Uh1,
        As332,
        Mi8,
        Mi24,
        Ah1W,

        Ka50,
        Pah2,
        Ka52,
        Ah64,
        Uh60,
        Rah66,
        Ka58,
        Mi28,
        X2,
        At99
    }
}
