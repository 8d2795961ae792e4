/*
 * Maps Unity's runtime platform to flags and to one Device value that the other checks build on.
 * Device is worked out again on every read: desktop players, editors and web players give Pc,
 * Android gives Android, any other non-iOS platform gives Unsupported, and iOS is split by
 * hardware generation. IsIPad, IsHdCapable, IsUnsupported and CanRunGame all read Device, so a
 * change to its mapping changes all of them.
 */
using Assets.Scripts.Device;
using UnityEngine;

/// <summary>
/// Platform and edition facts the game branches on, read from the platform the build runs on and,
/// on iOS, from the device generation.
/// </summary>
public static class Version
{
    public static bool IsPc
    {
        get
        {
            RuntimePlatform platform = Application.platform;
            // Editors on Windows and macOS count as PC, so play mode in the editor takes the PC
            // paths.
            return platform == RuntimePlatform.WindowsPlayer || platform == RuntimePlatform.OSXPlayer ||
                   platform == RuntimePlatform.LinuxPlayer || platform == RuntimePlatform.WindowsEditor ||
                   platform == RuntimePlatform.OSXEditor;
        }
    }

    public static bool IsWeb
    {
        get { return Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer; }
    }

    public static bool IsIOs
    {
        get { return Application.platform == RuntimePlatform.IPhonePlayer; }
    }

    public static bool IsAndroid
    {
        get { return Application.platform == RuntimePlatform.Android; }
    }

    public static bool IsMobileOs
    {
        get { return IsIOs || IsAndroid; }
    }

    public static Device Device
    {
        get
        {
            // Web players return Pc too, so IsHdCapable is true for them.
            if (IsPc || IsWeb)
            {
                return Device.Pc;
            }
            if (IsAndroid)
            {
                return Device.Android;
            }
            if (!IsIOs)
            {
                return Device.Unsupported;
            }

            // Each iPod touch is grouped with the iPhone that has matching hardware: an
            // iPodTouch4Gen gives IPhone4, which is not HD capable.
            switch (iPhone.generation)
            {
                case iPhoneGeneration.iPad1Gen:
                    return Device.IPad;
                case iPhoneGeneration.iPad2Gen:
                case iPhoneGeneration.iPad3Gen:
                    return Device.IPad2;
                case iPhoneGeneration.iPhone3GS:
                case iPhoneGeneration.iPodTouch3Gen:
                    return Device.IPhone3GS;
                case iPhoneGeneration.iPhone4:
                case iPhoneGeneration.iPodTouch4Gen:
                    return Device.IPhone4;
                // These oldest generations give Unsupported, so CanRunGame is false on them.
                case iPhoneGeneration.iPhone:
                case iPhoneGeneration.iPhone3G:
                case iPhoneGeneration.iPodTouch1Gen:
                case iPhoneGeneration.iPodTouch2Gen:
                    return Device.Unsupported;
                default:
                    // iPhone 4S and the generations after it.
                    return Device.IPhone4S;
            }
        }
    }

    public static bool IsIPad
    {
        get { return Device == Device.IPad || Device == Device.IPad2; }
    }

    /// <summary>
    /// Devices fast enough for the detailed effects and models.
    /// </summary>
    public static bool IsHdCapable
    {
        // The first iPad, IPhone4, IPhone3GS, Android and Unsupported all give false.
        get { return Device == Device.Pc || Device == Device.IPad2 || Device == Device.IPhone4S; }
    }

    public static bool IsUnsupported
    {
        get { return Device == Device.Unsupported; }
    }

    public static bool CanRunGame
    {
        // True for Pc, Android and every iOS generation that does not map to Unsupported.
        get { return !IsUnsupported; }
    }

    /// <summary>
    /// The lite edition, against which the effective edition of the profile is compared.
    /// </summary>
    public static VersionType Lite
    {
        get { return VersionType.Lite; }
    }
}
