/// <summary>
/// Scene ids: Menu is 0, maps are 1 to 6, and loading and unsupported device use negative values.
/// </summary>
public enum Level
{
    NotSupportedDevice = -2,
    Loading = -1,
    Menu = 0,
    GreatIndustry = 1,
    MexicanGulf = 2,
    AirField = 3,
    HooverDam = 4,
    HongKong = 5,
    LaunchPad = 6,

    //Not implemented
    NotImplemented = 999,
}
