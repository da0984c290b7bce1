/*
 * Configures an Uzi through the Weapon base fields, with a 0.05 second cadence, damage multiplier
 * 0.3, small spread, 300 default rounds and a single "Uzi" sound cue.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace ZombieP
{
	public class WeaponUzi : Weapon
	{
		public WeaponUzi()
		{
			m_name = TextDict.TXT_WeaponUzi;
			m_bLaunchable = false;
			m_DefaultAmmo = 300;
			// Starting ammo is truncated after scaling, so a multiplier of 0.33 gives 99 rounds.
			m_Ammo = (int)(m_DefaultAmmo * Game1.Instance.WeaponAmmoMultiplier);
			m_MaxAmmo = 0;
			m_fCadence = 0.05f; //seconds between shoots
			m_fDamageMultiplier = 0.3f;
			m_fDisplacement = 5f;
			m_fDisplacementAngle = 0.025f;
			m_fDispersion = 0.05f;
			m_CanonLocation = new Vector2(89f, 9f);
			m_WeaponIconSrcRect = new Rectangle(0, 638, 63, 60);
			m_WeaponDisabledIconSrcRect = new Rectangle(73, 638, 63, 60);
			m_WeaponAmmoSrcRect = new Rectangle(64, 88, 66, 53);

			m_ThrowBulletCases = true;
			m_BulletCaseSprIndex = SpriteDict.BulletCase01;
			m_BulletCaseThrowAngle = 25f;
			m_BulletCaseOrigin = new Vector2(60f, 6f);

			m_TrailSize = 2;

			m_iRewardSpr = SpriteDict.UziWeapon01;

			m_ShootCues = new List<string>();
			m_ShootCues.Add("Uzi");

		}

		public override FXEffect SetupShootFlareEffect(Vector2 origin, Vector2 direction)
		{
			float angle = MathHelper.WrapAngle( (float)Math.Atan2(direction.Y, direction.X) );
			// The third argument is drawn from NextDouble on each shot and falls in [0.65, 1.0),
			// so the flare differs from shot to shot.
			PistolFlareEffect flare = new PistolFlareEffect(origin, angle, 0.65f + 0.35f * (float)Game1.Instance.Rand.NextDouble(), 0.05f);
			return flare;
		}

	}
}
