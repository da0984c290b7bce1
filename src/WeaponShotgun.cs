/*
 * Configures a shotgun through the Weapon base fields, with damage multiplier 3, a 0.5 second
 * cadence, 15 impact particles, shell ejection and a single "Shotgun" sound cue.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace ZombieP
{
	public class WeaponShotgun : Weapon
	{
		public WeaponShotgun()
		{
			m_name = TextDict.TXT_WeaponShotgun;
			m_bLaunchable = false;
			m_DefaultAmmo = 50;
			// Starting ammo scales the default by the game multiplier and truncates, so a
			// multiplier of 1.5 gives 75 and 0.33 gives 16.
			m_Ammo = (int)(m_DefaultAmmo * Game1.Instance.WeaponAmmoMultiplier);
			m_MaxAmmo = 0;
			m_fCadence = 0.5f; //seconds between shoots
			m_fDamageMultiplier = 3f;
			m_fDisplacement = 10f;
			m_fDisplacementAngle = 0.075f;
			m_fDispersion = 0.1f;
			m_CanonLocation = new Vector2(133f, 2f);
			m_WeaponIconSrcRect = new Rectangle(128, 580, 143, 53);
			m_WeaponDisabledIconSrcRect = new Rectangle(275, 580, 143, 53);
			m_WeaponAmmoSrcRect = new Rectangle(0, 154, 66, 53);

			m_ThrowBulletCases = true;
			m_BulletCaseSprIndex = SpriteDict.BulletCase02;
			m_BulletCaseThrowAngle = 40f;
			m_BulletCaseOrigin = new Vector2(74f, 3f);

			m_TrailSize = 4;

			m_ImpactParticles = 15;

			m_iRewardSpr = SpriteDict.ShotgunWeapon01;

			m_ShootCues = new List<string>();
			m_ShootCues.Add("Shotgun");
		}

		public override FXEffect SetupShootFlareEffect(Vector2 origin, Vector2 direction)
		{
			// Atan2 turns the aim direction into an angle, so (0, 1) gives π/2; the flare's third
			// argument is fixed at 1.25.
			float angle = MathHelper.WrapAngle((float)Math.Atan2(direction.Y, direction.X));
			PistolFlareEffect flare = new PistolFlareEffect(origin, angle, 1.25f, 0.05f);
			return flare;
		}

	}
}
