
/*
 * Names Unity layer indices rather than bit flags, so a layer mask needs 1 << value.
 */
namespace Assets.Scripts.Utils
{
    public enum Layer
    {
        Default = 0,
        TransparentFx = 1,
        IngoreRaycast = 2,
        CollidedObject = 4,
        Helicopter = 8,
        Vehicle = 9,
        BonusObject = 10
    }
}
