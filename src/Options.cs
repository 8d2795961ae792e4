/*
 * Holds global game settings as static members: fixed limits and service endpoints as constants,
 * match settings written by menus and the auto server, and properties that read or write the
 * player profile or depend on platform and version type. GameVersionTypeByBundle, set by
 * SetVersionByBundleIdentifier, chooses which keys and store address the version-dependent
 * properties return; until it is set, they answer for the Pro default.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Device;
using UnityEngine;

public class Options
{
    public const string BasicVersionBundleIdentifier = "com.vellato.chaos-game";
    public const string GetProfileHandler = "https://game-server.example/GetProfile.ashx";
    public const string HdVersionBundleIdentifier = "com.vellato.chaoshd";
    public const string LastVersionHandler = "http://game-server.example/LastVersion.ashx";
    public const string LiteVersionBundleIdentifier = "com.vellato.chaoslite";
    public const int MaxAutoAimingDistance = 1000;
    public const int MaxGameTime = 1800;
    public const int MaxRoundStake = 10000;
    public const int MinGameTime = 180;
    public const int MinGameTimeToJoinGame = 30;
    public const int MinMemoryToLoadLevel = 15;
    public const int MinRoundStake = 1000;
    public const string ProVersionBundleIdentifier = "com.vellato.chaospro";
    public const string RequestFacebookOrderDataHandler = "http://game-server.example/FacebookCreditsCallback.aspx";
    public const float RockerLifeTime = 15;
    public const string StoreProfileHandler = "https://game-server.example/UpdateProfile.ashx";
    public const string TopScoresHandler = "http://game-server.example/GetTopScores.ashx";
    public const string Version = "4.3";

    public static string NewServerName;
    public static bool PerformanceTesting;
    public static bool ShowErrors;

    public static GameType GameType = GameType.DeathMatch;

    public static VersionType GameVersionTypeByBundle = VersionType.Pro;

    public static int MaxPlayersWithoutServer = 7;

    public static string Password = string.Empty;

    /// <summary>
    /// The default stake lies inside MinRoundStake to MaxRoundStake, but assignments here,
    /// including those from startup arguments in AutoLoadedServer, are not clamped to that range.
    /// </summary>
    public static int RoundStake = 5000;

    /// <summary>
    /// Public backing field for the menu's level choice; SelectedLevel returns it only outside auto
    /// server mode.
    /// </summary>
    public static Level selectedLevel = Level.GreatIndustry;

    private static int gameTime = 300;

    private static Dictionary<string, int> valueCache;

    public static int ControlType
    {
        get
        {
            // PC builds always report control type 0, but the setter still writes the profile, so
            // a value set on PC is stored but not returned.
            return global::Version.IsPc ? 0 : Profile.ProfileData.ControlType;
        }

        set
        {
            Profile.ProfileData.ControlType = value;
        }
    }

    public static string DeviceUniqueId
    {
        // Empty on non-mobile platforms.
        get { return global::Version.IsMobileOs ? SystemInfo.deviceUniqueIdentifier : string.Empty; }
    }

    public static string FlurryAnalyticsKey
    {
        get { return "YOUR_FLURRY_API_KEY"; }
    }

    public static int GameTime
    {
        get
        {
            return gameTime;
        }

        set
        {
            gameTime = value;
        }
    }

    public static string HostName
    {
        get { return "CHAOS4.3"; }
    }

    public static Level SelectedLevel
    {
        get
        {
            // In auto server mode, the map from the startup arguments overrides the menu choice.
            return Irrelevant.Assets.Scripts.Utils.AutoLoadedServer.IsAutoLoadedServer ? Irrelevant.Assets.Scripts.Utils.AutoLoadedServer.Map : selectedLevel;
        }
    }

    public static string SysMesKey
    {
        get
        {
            // Unknown version types get an empty key, and Default and Hd also split by whether the
            // device is an iPad.
            switch (GameVersionTypeByBundle)
            {
                case VersionType.Lite:
                    return "YOUR_SYSMES_KEY_LITE";

                case VersionType.Default:
                    return global::Version.IsIPad ? "YOUR_SYSMES_KEY_DEFAULT_IPAD" : "YOUR_SYSMES_KEY_DEFAULT";

                case VersionType.Pro:
                    return "YOUR_SYSMES_KEY_PRO";

                case VersionType.Hd:
                    return global::Version.IsIPad ? "YOUR_SYSMES_KEY_HD_IPAD" : "YOUR_SYSMES_KEY_HD";

                default:
                    return string.Empty;
            }
        }
    }

    public static string TapJoyApplicationId
    {
        get
        {
            // The three non-Hd types share one id, and the same split applies to the secret key
            // below.
            switch (GameVersionTypeByBundle)
            {
                case VersionType.Lite:
                case VersionType.Default:
                case VersionType.Pro:
                    return "YOUR_TAPJOY_APP_ID";

                case VersionType.Hd:
                    return "YOUR_TAPJOY_HD_APP_ID";

                default:
                    return string.Empty;
            }
        }
    }

    public static string TapJoySecretKey
    {
        get
        {
            switch (GameVersionTypeByBundle)
            {
                case VersionType.Lite:
                case VersionType.Default:
                case VersionType.Pro:
                    return "YOUR_TAPJOY_SECRET_KEY";

                case VersionType.Hd:
                    return "YOUR_TAPJOY_HD_SECRET_KEY";

                default:
                    return string.Empty;
            }
        }
    }

    public static bool UseHitEffects
    {
        get
        {
            return Profile.ProfileData.UseHitEffects;
        }

        set
        {
            Profile.ProfileData.UseHitEffects = value;
        }
    }

    public static bool UsePassword
    {
        // True only for a password that is neither null nor empty.
        get { return !string.IsNullOrEmpty(Password); }
    }

    public static string VersionSite
    {
        get
        {
            return GetVersionSite(GameVersionTypeByBundle);
        }
    }

    public static string GetVersionSite(VersionType versionType)
    {
        // On iOS, the address depends on the version type. Elsewhere it depends only on the
        // device: Android returns the same address for every version type, and devices without an
        // entry get an empty string.
        if (global::Version.IsIOs)
        {
            switch (versionType)
            {
                case VersionType.Lite:
                    return "http://itunes.apple.com/app/c.h.a.o.s-lite/id456621133";

                case VersionType.Default:
                    return "http://itunes.apple.com/us/app/c.h.a.o.s/id449879379";

                case VersionType.Pro:
                    return "http://itunes.apple.com/app/c.h.a.o.s-pro/id456629590";

                case VersionType.Hd:
                    return "http://itunes.apple.com/app/c.h.a.o.s-hd/id460066121";

                default:
                    return string.Empty;
            }
        }

        if (global::Version.Device == global::Device.KindleFire)
        {
            return "http://www.amazon.com/gp/product/B006VJQ14I";
        }

        if (global::Version.Device == global::Device.Android)
        {
            return "https://market.android.com/details?id=com.vellato.chaoslite";
        }

        if (global::Version.Device == global::Device.AndroidSamsung)
        {
            return string.Empty;
        }

        return string.Empty;
    }

    public static void SetVersionByBundleIdentifier(string bundleIdentifier)
    {
        // Only iOS uses the identifier: it is lowercased and compared with the four constants, and
        // an unmatched identifier leaves the current value in place. A null identifier throws from
        // ToLower.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            switch (bundleIdentifier.ToLower())
            {
                case LiteVersionBundleIdentifier:
                    GameVersionTypeByBundle = VersionType.Lite;
                    break;

                case BasicVersionBundleIdentifier:
                    GameVersionTypeByBundle = VersionType.Default;
                    break;

                case ProVersionBundleIdentifier:
                    GameVersionTypeByBundle = VersionType.Pro;
                    break;

                case HdVersionBundleIdentifier:
                    GameVersionTypeByBundle = VersionType.Hd;
                    break;
            }
        }
        else if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
        {
            GameVersionTypeByBundle = VersionType.Default;
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameVersionTypeByBundle = VersionType.Hd;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            GameVersionTypeByBundle = VersionType.Default;
        }
        else
        {
            GameVersionTypeByBundle = VersionType.Default;
        }
    }
}
