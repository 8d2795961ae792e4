/*
 * Handles colliders named "buildings". Nothing is damaged; it only plays the object rocket or
 * bullet hit sound at the impact point.
 */
using UnityEngine;
using Irrelevant.Assets.Scripts.HitUtils;

namespace Irrelevant.Assets.Scripts.Utils.HitUtils
{
	public class BuildingHit : HitBase
	{
		public override string ColiderName
		{
			get { return "buildings"; }
		}

		public override void OnHit(RaycastHit raycastHit, ProjectileBase projectile)
		{
			if (projectile.IsRocket)
			{
				AudioManager.Play(AudioEvent.HitObjectWithRocket, raycastHit.point);
			}
			else
			{
				AudioManager.Play(AudioEvent.HitObjectWithBullet, raycastHit.point);
			}
		}
	}
}
