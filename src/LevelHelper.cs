/*
 * Maps Level values to display names, descriptions and menu texture paths, and picks the next map
 * by a weighted random draw. GetNewMap expands LevelFrequencies into a list with one entry per
 * unit of weight, skipping the previous map. It draws from that list with a shared clock-seeded
 * Random, then writes the chosen level's round length from LevelGameTimes into Options.GameTime.
 * The name, description and texture methods cover only MexicanGulf, GreatIndustry and AirField;
 * other levels get empty strings or the generic menu texture path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LevelHelper
{
    #region Variables

    /// <summary>
    /// Round length for AirField and HooverDam, and the fallback in GetGameTime for any level
    /// missing from LevelGameTimes.
    /// </summary>
    private const int DefaultGameTime = 300;
    /// <summary>
    /// Draw weights for GetNewMap; a level with weight 10 contributes ten list entries, and a level
    /// absent from this dictionary can never be drawn.
    /// </summary>
    private static readonly Dictionary<Level, int> LevelFrequencies;
    private static readonly Dictionary<Level, int> LevelGameTimes;
    /// <summary>
    /// Single generator created once in the static constructor and shared by every GetNewMap call.
    /// </summary>
    private static readonly System.Random RandomGenerator;

    #endregion

    #region Constructors

    static LevelHelper()
    {
        LevelFrequencies = new Dictionary<Level, int>
                           {
                               {Level.GreatIndustry, 10},
                               {Level.MexicanGulf, 10},
                               {Level.AirField, 5},
                               {Level.HooverDam, 3},
                               {Level.HongKong, 10},
                               {Level.LaunchPad, 7}
                           };
        LevelGameTimes = new Dictionary<Level, int>
                         {
                             {Level.GreatIndustry, 240},
                             {Level.MexicanGulf, 240},
                             {Level.AirField, DefaultGameTime},
                             {Level.HooverDam, DefaultGameTime},
                             {Level.HongKong, 360},
                             {Level.LaunchPad, 360}
                         };
        // The cast keeps only the low 32 bits of the tick count under the default unchecked
        // context, which is enough to vary the seed between runs.
        RandomGenerator = new System.Random((int)DateTime.Now.Ticks);
    }

    #endregion

    #region Static methods

    /// <summary>
    /// Levels other than the three handled cases return the empty string.
    /// </summary>
    public static string GetDescriptionOfMap(Level level)
    {
        string description = string.Empty;
        switch (level)
        {
            case Level.MexicanGulf:
                description = "A peaceful place in the Atlantic Ocean.\n" +
                              "There is a lot of oil platforms and a huge oil tanker there.";
                break;
            case Level.GreatIndustry:
                description = "A secret nuclear station on a small distant island.\nLots of secret dangerous buildings.";
                break;
            case Level.AirField:
                description = "Early morning at an airport of a secret station.\n" +
                              "Everything is strange and unknown.";
                break;
        }
        return description;
    }

    public static string GetFullNameOfMap(Level level)
    {
        string mapName = string.Empty;
        switch (level)
        {
            case Level.MexicanGulf:
                mapName = "Mexican Gulf";
                break;
            case Level.GreatIndustry:
                mapName = "Great Industry";
                break;
            case Level.AirField:
                mapName = "Air Field";
                break;
        }
        return mapName;
    }

    /// <summary>
    /// Example: with lastMap GreatIndustry the list holds 10 MexicanGulf, 5 AirField, 3 HooverDam,
    /// 10 HongKong and 7 LaunchPad entries, 35 in all, so HongKong is drawn with probability 10/35
    /// and GreatIndustry cannot repeat.
    /// </summary>
    public static Level GetNewMap(Level lastMap)
    {
        List<Level> levels = new List<Level>();
        foreach (KeyValuePair<Level, int> levelFrequency in LevelFrequencies)
        {
            if (levelFrequency.Key != lastMap)
            {
                for (int i = 0; i < levelFrequency.Value; i++)
                {
                    levels.Add(levelFrequency.Key);
                }
            }
        }
        // Next's upper bound is exclusive, so the index runs from 0 to Count - 1.
        Level result = levels.ToArray()[RandomGenerator.Next(0, levels.Count)];
        // Side effect on global options: drawing HongKong sets GameTime to 360.
        Options.GameTime = GetGameTime(result);
        return result;
    }

    public static string GetShortNameOfMap(Level level)
    {
        string shortMapName = string.Empty;
        switch (level)
        {
            case Level.MexicanGulf:
                shortMapName = "M.GULF";
                break;
            case Level.GreatIndustry:
                shortMapName = "GR8 I.";
                break;
            case Level.AirField:
                shortMapName = "AIR FLD";
                break;
        }
        return shortMapName;
    }

    /// <summary>
    /// TexturePath supplies the key, so MainMenuTextures must be keyed by exactly these path
    /// strings.
    /// </summary>
    public static Texture GetSmallTextureOfMap(Level level)
    {
        return GuiMenuManager.Instance.MainMenuTextures[TexturePath(level)];
    }

    /// <summary>
    /// Levels without a dedicated image keep the generic menu texture path.
    /// </summary>
    public static string TexturePath(Level level)
    {
        string smallTexturePath = "GUI/Textures/Menu3/MenuLevelMenuFull";
        switch (level)
        {
            case Level.MexicanGulf:
                smallTexturePath = "GUI/Textures/Menu3/MenuLevelMexicanGulfFull";
                break;
            case Level.GreatIndustry:
                smallTexturePath = "GUI/Textures/Menu3/MenuLevelGreateIndustryFull";
                break;
            case Level.AirField:
                smallTexturePath = "GUI/Textures/Menu3/MenuLevelAirFieldFull";
                break;
        }
        return smallTexturePath;
    }

    private static int GetGameTime(Level level)
    {
        int gameTime;
        if (!LevelGameTimes.TryGetValue(level, out gameTime))
        {
            gameTime = DefaultGameTime;
        }
        return gameTime;
    }

    #endregion
}
