/*
 * Handles colliders named "water". It plays the water rocket or bullet hit sound at the impact
 * point and applies no damage.
 */
using UnityEngine;
using Irrelevant.Assets.Scripts.HitUtils;

namespace Irrelevant.Assets.Scripts.Utils.HitUtils
{
	public class WaterHit : HitBase
	{
		public override string ColiderName
		{
			get { return "water"; }
		}

		public override void OnHit(RaycastHit raycastHit, ProjectileBase projectile)
		{
			if (projectile.IsRocket)
			{
				AudioManager.Play(AudioEvent.HitWaterWithRocket, raycastHit.point);
			}
			else
			{
				AudioManager.Play(AudioEvent.HitWaterWithBullet, raycastHit.point);
			}
		}
	}
}
