/*
 * Moves a ship mission object along a slowly tightening curve and manages its health display and
 * optional on-board turret. Init records the starting health as the maximum and finds a PVO child
 * either under Warship_01 or directly. It sets that child up as a non-patrolling gun turret with
 * 300 hit points, registered as its own mission object. Hit refreshes the health text on every
 * hit, while Init shows it only when NeedShowHealth.
 */
using UnityEngine;

public class ShipObject : MissionObject
{
	private float angle;

	private float maxHealth;

	private float onBoradPVOHitPoints;

	private float timeMultuplayer;

	private PvoRocketObject onBoardPVO;

	public override string IndicatorTexturePath
	{
		get
		{
			return "Textures/ggui ship marker";
		}
	}

	public override void Hit(int playerId, int damage)
	{
		base.Hit(playerId, damage);
		GuiManager.Instance.UpdateMissionObjectHealth(this, string.Format("{0}/{1}", base.Health, maxHealth));
	}

	public override void Init(int userId, Team playerTeam, float health, MissionManager missionManager, bool isShar = false)
	{
		base.Init(userId, playerTeam, health, missionManager, isShar);
		maxHealth = health;
		if (NeedShowHealth)
		{
			GuiManager.Instance.UpdateMissionObjectHealth(this, string.Format("{0}/{1}", base.Health, maxHealth));
		}
		Transform transform = base.gameObject.transform.FindChild("Warship_01");
		Transform transform2 = null;
		if (transform != null)
		{
			transform2 = transform.FindChild("PVO");
		}
		else
		{
			transform2 = base.gameObject.transform.FindChild("PVO");
		}
		if (transform2 != null)
		{
			onBoardPVO = transform2.gameObject.GetComponent<PvoRocketObject>();
			if (onBoardPVO != null)
			{
				onBoradPVOHitPoints = 300f;
				onBoardPVO.Init(missionManager.NextMissionObjectIndex, playerTeam, onBoradPVOHitPoints, missionManager, false);
				// Bullets rather than rockets, and no patrolling; the turret gets its own id from
				// NextMissionObjectIndex.
				onBoardPVO.SetPvoType(false, false);
				onBoardPVO.Priority = 2;
				onBoardPVO.VisibilityRadius = 1000f;
				onBoardPVO.VisibilityAngle = 90f;
				onBoardPVO.MinAttackAngle = 20f;
				missionManager.AddMissionObject(onBoardPVO.UserId, onBoardPVO);
			}
		}
	}

	protected override void Start()
	{
		angle = 10f;
		timeMultuplayer = 0.06349207f;
	}

	protected override void Update()
	{
		// Moves 300 * 0.0635 ≈ 19 units per second along local left and turns about local forward
		// by angle * 0.0635 degrees per second, 0.635 at the start; angle grows by 0.00635 per
		// second, so the curve slowly tightens.
		Transform.Translate(Vector3.left * Time.deltaTime * 300f * timeMultuplayer);
		Transform.Rotate(Vector3.forward, (0f - angle) * Time.deltaTime * timeMultuplayer);
		angle += 0.1f * Time.deltaTime * timeMultuplayer;
	}
}
