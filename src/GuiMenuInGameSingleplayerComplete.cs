/*
 * Shows the single-player mission result. Initialize stores the earnings and applies money,
 * experience, mission completion and rank changes to the profile in one pass, then copies the
 * pending rewards. While rewards are waiting, Update and OnGui run only the reward presenter and
 * its slider. Once HideRewards clears the flag, Update animates one money counter, and DrawBox
 * splits that single progress value across the base money and the two bonuses in turn. Icon
 * buttons stop the result sounds and pass control to the pause menu's restart, missions and
 * main-menu actions.
 */
using Assets.Scripts.Localization;
using Assets.Scripts.World.Players.Rewards;
using GuiMenuCommon = Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon;
using UnityEngine;


public static class GuiMenuInGameSingleplayerComplete
{
    #region Fields

    /// <summary>
    /// Money units counted per second, so the animation length is the sum of the absolute amounts
    /// divided by this; for example, a total of 5000 takes 0.5 seconds.
    /// </summary>
    private const float AnimationMoneySpeed = 10000f;
    private const int BoxLeft = 170;
    private const int BoxTop = 65;
    /// <summary>
    /// Runs from 0 to 1 over the whole counter animation; the value 0 also tells Update to start
    /// the counter sound.
    /// </summary>
    private static float animationProgress;
    private static string bonus1Label;
    private static int bonus1Value;
    private static string bonus2Label;
    private static int bonus2Value;
    private static int earnedExperience;
    private static int earnedMoney;
    private static bool needToShowRewards;
    private static Rank newRank;
    /// <summary>
    /// Short name of the next mission to announce; UpdateProfileInfo sets it to null whenever no
    /// new mission opens.
    /// </summary>
    private static string newMission = string.Empty;
    private static Rank oldRank;
    private static System.Collections.Generic.List<RewardBase> rewards;
    private static bool succeeded;
    private static readonly GuiMenuSlider slider = new GuiMenuSlider();

    #endregion

    #region Methods

    #region Initialize

    /// <summary>
    /// The fields are stored before UpdateProfileInfo because it reads succeeded and the money
    /// values. The reward list is copied only after that call, whose CheckReward step runs
    /// RewardHelper.PresentReward first.
    /// </summary>
    public static void Initialize(
        int earnedExperienceParam,
        int earnedMoneyParam,
        bool succeededParam,
        string bonus1LabelParam = null,
        int bonus1ValueParam = 0,
        string bonus2LabelParam = null,
        int bonus2ValueParam = 0)
    {
        Profile.SynchronizeWithPlayerPrefsImmediately();
        earnedExperience = earnedExperienceParam;
        earnedMoney = earnedMoneyParam;
        succeeded = succeededParam;
        bonus1Label = bonus1LabelParam;
        bonus1Value = bonus1ValueParam;
        bonus2Label = bonus2LabelParam;
        bonus2Value = bonus2ValueParam;
        animationProgress = 0;
        UpdateProfileInfo();
        GameContent.Instance.ShowMissionCompleteDialog();

        // The copy is taken before RewardHelper's pending list is cleared, so this screen keeps
        // its own list afterwards.
        rewards = new System.Collections.Generic.List<RewardBase>(RewardHelper.RewardsToShow);
        needToShowRewards = (rewards.Count != 0);

        RewardHelper.ClearRewardsToShow();
    }

    #endregion Initialize

    #region OnChooseMissionClick

    public static void OnChooseMissionClick()
    {
        StopMusic();
        GuiMenuInGamePause.OnSingleplayerMissionsClick();
    }

    #endregion OnChooseMissionClick

    #region OnGui

    public static void OnGui()
    {
        GuiMenuCommon.Draw.DrawBorderLine(true);
        GuiMenuCommon.Draw.DrawNavigationLine();
        GuiMenuCommon.Draw.DrawZebra();
        DrawBox();

        if (!needToShowRewards)
        {
            DrawDialogIcons();
        }
    }

    #endregion OnGui

    #region Update

    public static void Update()
    {
        // While rewards are shown, only the slider advances; the money animation stays at 0 and
        // its sound does not start yet.
        if (needToShowRewards)
        {
            slider.Update();
            return;
        }

        if (animationProgress == 0)
        {
            AudioManager.StartPlayLoop(AudioEvent.MoneyCounter, 0.5f, false);
        }

        if (animationProgress < 1)
        {
            // Example: money 3000 with bonuses of 1000 and 1000 gives a sum of 5000 and a duration
            // of 0.5 s, so each frame at 60 fps adds about 0.033. With a zero sum and a positive
            // frame time, the division gives infinity and the clamp below ends the animation at
            // once.
            float moneySum = Mathf.Abs(earnedMoney) + Mathf.Abs(bonus1Value) + Mathf.Abs(bonus2Value);
            float animationTime = moneySum / AnimationMoneySpeed;
            animationProgress += (Time.deltaTime / animationTime);
        }

        // Clamping to exactly 1 lets DrawBox's equality checks against 1 succeed and stops the
        // counter loop; this branch runs again on every later frame, so StopPlayLoop is called
        // repeatedly.
        if (animationProgress >= 1)
        {
            animationProgress = 1;
            AudioManager.StopPlayLoop(AudioEvent.MoneyCounter);
        }
    }

    #endregion Update

    #region CheckReward

    private static void CheckReward()
    {
        if (RewardAirMedal.NeedToPresent())
        {
            RewardHelper.PresentReward(Reward.AirMedal);
        }
    }

    #endregion CheckReward

    #region DrawBox

    /// <summary>
    /// The single animationProgress is split into consecutive shares sized by each absolute amount:
    /// base money fills first, bonus1 only once money reads exactly 1, and bonus2 once both read 1.
    /// Example: money 3000 and bonus1 1000 give a sum of 4000; at progress 0.9, money is 0.9/0.75 =
    /// 1.2, clamped to 1, and bonus1 is (0.9-0.75)/0.25 = 0.6.
    /// </summary>
    private static void DrawBox()
    {
        if (!needToShowRewards)
        {
            float moneySum = Mathf.Abs(earnedMoney) + Mathf.Abs(bonus1Value) + Mathf.Abs(bonus2Value);
            float moneyProgress = 1;
            // A zero bonus shows as full from the start, while a nonzero one starts empty.
            float bonus1Progress = bonus1Value == 0 ? 1 : 0;
            float bonus2Progress = bonus2Value == 0 ? 1 : 0;

            // A failed mission or an all-zero total skips the split, so money shows as full and
            // any nonzero bonus stays at 0.
            if (succeeded && moneySum > 0)
            {
                if (earnedMoney != 0)
                {
                    moneyProgress = animationProgress / Mathf.Abs(earnedMoney / moneySum);
                    if (moneyProgress > 1)
                    {
                        moneyProgress = 1;
                    }
                }

                if (bonus1Value != 0 && moneyProgress == 1)
                {
                    bonus1Progress = (animationProgress - Mathf.Abs(earnedMoney / moneySum)) / Mathf.Abs(bonus1Value / moneySum);
                    if (bonus1Progress > 1)
                    {
                        bonus1Progress = 1;
                    }
                }

                if (bonus2Value != 0 && moneyProgress == 1 && bonus1Progress == 1)
                {
                    // Not clamped here; at progress 1 the three shares add up to 1, so this comes
                    // out at about 1.
                    bonus2Progress = (animationProgress - Mathf.Abs(earnedMoney / moneySum) - Mathf.Abs(bonus1Value / moneySum)) / Mathf.Abs(bonus2Value / moneySum);
                }
            }

            GuiMenuCommon.Draw.DrawMissionCompleteBox(
                succeeded,
                bonus1Label,
                bonus1Value,
                bonus1Progress,
                bonus2Label,
                bonus2Value,
                bonus2Progress,
                earnedMoney,
                moneyProgress,
                earnedExperience,
                oldRank,
                newRank,
                newMission);
        }
        else
        {
            // HideRewards is passed as the callback; it clears the flag, so the next frame
            // switches to the result box and the icons.
            GuiMenuCommon.Draw.DrawPresentReward(rewards, HideRewards, slider);
        }
    }

    #endregion DrawBox

    #region DrawDialogIcons

    private static void DrawDialogIcons()
    {
        // Three icons sit at indices 0, 1 and 2, which is why the last one uses AllElementsCount -
        // 1.
        const int AllElementsCount = 3;

        GuiMenuCommon.Draw.DrawIcon(
            CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconRestart"],
            LocalizationManager.ToLocalizedString(LocalizationKey.Restart).ToUpper(),
            OnAgainClick,
            0,
            AllElementsCount,
            false,
            false,
            true,
            1,
            false,
            0,
            false);

        GuiMenuCommon.Draw.DrawIcon(
           CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconNext"],
           LocalizationManager.ToLocalizedString(LocalizationKey.Missions).ToUpper(),
           OnChooseMissionClick,
           1,
           AllElementsCount,
           false,
           false,
           true,
           1,
           false,
           0,
           false);

        GuiMenuCommon.Draw.DrawIcon(
            CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconBack"],
            LocalizationManager.ToLocalizedString(LocalizationKey.MainMenu).ToUpper(),
            OnMenuClick,
            AllElementsCount - 1,
            AllElementsCount,
            false,
            false,
            true,
            1,
            false,
            0,
            false);
    }

    #endregion DrawDialogIcons

    #region HideRewards

    private static void HideRewards()
    {
        needToShowRewards = false;
    }

    #endregion HideRewards

    #region OnAgainClick

    private static void OnAgainClick()
    {
        StopMusic();
        GuiMenuInGamePause.OnSingleplayerRestartClick();
    }

    #endregion OnAgainClick

    #region OnMenuClick

    private static void OnMenuClick()
    {
        StopMusic();
        GuiMenuInGamePause.OnSingleplayerMainMenuClick();
    }

    #endregion OnMenuClick

    #region StopMusic

    /// <summary>
    /// Stops the failure, completion and counter loops together, so none of them keeps playing
    /// after the screen is left.
    /// </summary>
    private static void StopMusic()
    {
        AudioManager.StopPlayLoop(AudioEvent.MissionFailed);
        AudioManager.StopPlayLoop(AudioEvent.MissionComplete);
        AudioManager.StopPlayLoop(AudioEvent.MoneyCounter);
    }

    #endregion StopMusic

    #region UpdateProfileInfo

    /// <summary>
    /// newMission is set only when the mission succeeded, is not the last entry in AllMissions or
    /// one of the four training or tutorial missions, and was not yet completed on Easy. That check
    /// runs before SetMissionCompleted below, so a first success still counts as new.
    /// </summary>
    private static void UpdateProfileInfo()
    {
        newMission = null;
        // Takes the key of the last entry; an empty AllMissions list would make the index -1 and
        // throw.
        string lastMission = GuiMenuChooseMission.AllMissions[GuiMenuChooseMission.AllMissions.Count - 1].Key;
        if (succeeded && (PlayerFactory.Instance.MissionDescription.Key != lastMission)
            && (PlayerFactory.Instance.MissionDescription.Key != (new MissionDescriptionTutorial()).Key)
            && (PlayerFactory.Instance.MissionDescription.Key != (new MissionDescriptionTrainingFreeFly()).Key)
            && (PlayerFactory.Instance.MissionDescription.Key != (new MissionDescriptionTrainingRings()).Key)
            && (PlayerFactory.Instance.MissionDescription.Key != (new MissionDescriptionTrainingTargets()).Key))
        {
            bool isCompleted = MissionHelper.IsMissionCompleted(PlayerFactory.Instance.MissionDescription.Key, Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy);

            if (!isCompleted)
            {
                newMission = MissionManager.Instance.GetNextMission(PlayerFactory.Instance.MissionDescription).ShortName;
            }
        }
        else
        {
            newMission = null;
        }

        if (succeeded)
        {
            MissionHelper.SetMissionCompleted(PlayerFactory.Instance.MissionDescription.Key, PlayerFactory.Instance.MissionDescription.ComplexityDegree);
        }

        // The rank is read before and after adding the money (earnings plus both bonuses, passed
        // through AddMoneyWithBoost) and the experience; if the rank changes, HasPlayedGoodGame is
        // set.
        oldRank = Profile.Pilot.Rank;
        Profile.Pilot.AddMoneyWithBoost(earnedMoney + bonus1Value + bonus2Value);
        Profile.Pilot.AddExperience(earnedExperience);
        newRank = Profile.Pilot.Rank;
        if (newRank != oldRank)
        {
            CommonGameObject.Instance.HasPlayedGoodGame = true;
        }

        CheckReward();
    }

    #endregion UpdateProfileInfo

    #endregion Methods
}
