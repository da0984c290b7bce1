/*
 * Sets up the rocket launcher through the base Weapon fields: ammo, cadence, displacement, icons,
 * reward sprite and two shoot cues. The one override builds the muzzle flare from the shot
 * direction.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class WeaponRocketLauncher : Weapon
    {
        public WeaponRocketLauncher()
        {
            // COMMON BEHAVIOR
            m_name = TextDict.TXT_WeaponRocketLauncher;
            m_bLaunchable = false;
            m_DefaultAmmo = 10;
            // Starting ammo scales with the global multiplier and is truncated. For example, 10 ×
            // 1.5 gives 15 and 10 × 0.25 gives 2.
            m_Ammo = (int)(m_DefaultAmmo * Game1.Instance.WeaponAmmoMultiplier);
            m_MaxAmmo = 0;
            m_fCadence = 1.5f;
            m_fDisplacement = 50.0f;
            m_fDisplacementAngle = .1f;

            // INDIVIDUAL SETUP
            m_CanonLocation = new Vector2(170, 17);
            m_WeaponIconSrcRect = new Rectangle(185, 714, 164, 58);
            m_WeaponDisabledIconSrcRect = new Rectangle(185, 635, 164, 58);
            m_WeaponAmmoSrcRect = new Rectangle(70, 154, 66, 53);
            m_ThrowBulletCases = false;
            m_TrailSize = 0;
            m_iRewardSpr = SpriteDict.RocketLauncherWeapon01;

            // SHOOT CUES
            m_ShootCues = new List<string>();
            m_ShootCues.Add("RocketLaunch");
            m_ShootCues.Add("Rocket");
        }

        public override FXEffect SetupShootFlareEffect(Vector2 origin, Vector2 direction)
        {
            // The flare angle is the shot direction's angle in radians, wrapped to [-π, π].
            float fRotationDegree = MathHelper.WrapAngle((float)Math.Atan2(direction.Y, direction.X));
            PistolFlareEffect effect = new PistolFlareEffect(origin, fRotationDegree, 2.5f, .08f);

            return effect;
        }
    }
}
