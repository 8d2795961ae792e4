/// <summary>
/// Lists target device kinds: iOS models, Android variants, PC and Unsupported.
/// </summary>
public enum Device
{
    IPad,
    IPad2,
    IPhone3GS,
    IPhone4,
    IPhone4S,

    Android,
    KindleFire,
    AndroidSamsung,

    Pc,

    Unsupported
}
