/*
 * Keeps active GUI animations in one ordered list keyed by AnimationType, so callers add, replace
 * and remove them by type. Update advances unfinished entries and prunes finished removable ones.
 * OnGui draws every entry in insertion order, so later-added entries are drawn over earlier ones.
 */
using System.Collections.Generic;
using UnityEngine;

public static class AnimationManager
{
    /// <summary>
    /// One type can appear more than once when Add is called with removeIfContains false.
    /// </summary>
    private static readonly LinkedList<KeyValuePair<AnimationType, AnimationData>> animationDataList = new LinkedList<KeyValuePair<AnimationType, AnimationData>>();

    /// <summary>
    /// Mutable static durations in seconds.
    /// </summary>
    public static class AnimationDuration
    {
        public static float BuyHelicopterButtonHide = 0.5f;
        public static float DefaultAnimation = 0.5f;
        public static float DialogExit = 0.6f;
        public static float DialogStart = 1f;
        /// <summary>
        /// Static initializers run in text order, so this stands after DialogStart and DialogExit
        /// and starts as 1.6.
        /// </summary>
        public static float DialogChange = AnimationDuration.DialogStart + AnimationDuration.DialogExit;
    }

    /// <summary>
    /// By default, every entry of the same type is removed before the new one is appended at the
    /// end.
    /// </summary>
    public static void Add(AnimationType animationType, AnimationData animationData, bool removeIfContains = true)
    {
        if (removeIfContains)
        {
            Remove(animationType);
        }

        animationDataList.AddLast(new KeyValuePair<AnimationType, AnimationData>(animationType, animationData));
    }

    public static void OnGui()
    {
        DrawAnimation();
    }

    public static void Remove(AnimationType animationType)
    {
        // Matches are collected first and removed afterwards, because a LinkedList cannot be
        // changed while foreach walks it.
        List<KeyValuePair<AnimationType, AnimationData>> removeList = new List<KeyValuePair<AnimationType, AnimationData>>();

        foreach (var pair in animationDataList)
        {
            if(pair.Key == animationType)
            {
                removeList.Add(pair);
            }
        }

        foreach (var pair in removeList)
        {
            // Removes the first node equal to the pair, which means the same type and the same
            // AnimationData instance.
            animationDataList.Remove(pair);
        }
    }
    
    public static void Update()
    {
        UpdateAnimation();
    }

    private static void DrawAnimation()
    {
        foreach (var pair in animationDataList)
        {
            pair.Value.OnGUI();
        }
    }

    /// <summary>
    /// Completed entries with RemoveOnCompleted false stay in the list and keep drawing their final
    /// frame.
    /// </summary>
    private static void UpdateAnimation()
    {
        List<KeyValuePair<AnimationType, AnimationData>> removeList = new List<KeyValuePair<AnimationType, AnimationData>>();

        foreach (var pair in animationDataList)
        {
            AnimationData animationData = pair.Value;

            if (!animationData.IsCompleted)
            {
                animationData.Update();
            }
            else
            {
                if (animationData.RemoveOnCompleted)
                {
                    removeList.Add(pair);
                }
            }

            // Logo and Lite entries live only in the main menu and local online dialogs; they
            // are dropped as soon as another dialog is current.
            if ((pair.Key == AnimationType.Logo || pair.Key == AnimationType.Lite) && DialogsHelper.CurrentDialog != GameDialog.MainMenu && DialogsHelper.CurrentDialog != GameDialog.LocalOnline)
            {
                removeList.Add(pair);
            }
        }

        foreach (var pair in removeList)
        {
            animationDataList.Remove(pair);
        }
    }
}
