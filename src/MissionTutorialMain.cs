/*
 * Opens the tutorial. It puts the player's helicopter at a fixed spot and heading, sets hit points
 * to 100, empties all ammunition, and hides the GUI elements.
 */
#region Usings

using UnityEngine;

#endregion

public class MissionTutorialMain : MissionStateBase
{
	#region Public Methods

	public override void Init(MissionManager manager)
	{
		base.Init(manager);

		InitMineHelicopterPosition();
		GuiManager.Instance.HideGuiElements();
	}

	private static void InitMineHelicopterPosition()
	{
		var mineHelicopter = PlayerFactory.GetMineHelicopter();

		mineHelicopter.Transform.position = new Vector3(-340, 150, 1000);
		// Rotation is reset first, so the 160° turn about the up axis is an absolute heading
		// rather than one added to the previous rotation.
		mineHelicopter.Transform.rotation = Quaternion.identity;
		mineHelicopter.Transform.Rotate(Vector3.up, 160);
		mineHelicopter.HelicopterInfo.HitPoints = 100;
		mineHelicopter.HelicopterInfo.Bullets = 0;
		mineHelicopter.HelicopterInfo.Rockets = 0;
		mineHelicopter.HelicopterInfo.AutoAimingRockets = 0;
	}

	#endregion
}
