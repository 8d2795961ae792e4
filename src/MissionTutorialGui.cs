/*
 * Forwards Unity's GUI pass to MissionManager drawing, but only while game content exists and is
 * not paused.
 */
#region Usings

using Irrelevant.Assets.Scripts.Utils;
using UnityEngine;

#endregion

/// <summary>
///     Mission tutorial behaviour.
/// </summary>
public class MissionTutorialGui : UnityBehaviour, IGui
{
	#region implemented abstract members of IGui

	public void OnGUI()
	{
		if (GameContent.Instance != null && !GameContent.Instance.IsPaused)
		{
			MissionManager.Instance.DrawGUI();
		}
	}

	#endregion
}
