/*
 * Sets up a rapid-fire gun through inherited Weapon fields and gives it a larger muzzle flare than
 * the pistol. Unlike the pistol and the mine, its starting ammo is scaled by the game-wide
 * multiplier. It also defines separate shoot, up, down and drill sound cue names.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ZombieP
{
    public class WeaponMachineGun : Weapon
    {
        public WeaponMachineGun()
            : base()
        {
            m_name = TextDict.TXT_WeaponGatling;
            m_bLaunchable = false;
            m_DefaultAmmo = 300;
            // Truncated to int: a multiplier of 1.5 gives 450 and 0.5 gives 150.
            m_Ammo = (int)(m_DefaultAmmo * Game1.Instance.WeaponAmmoMultiplier);
            m_MaxAmmo = 0;
            m_fCadence = 0.075f;
            m_fDamageMultiplier = 1.5f;
            m_fDisplacement = 8.0f;
            m_fDisplacementAngle = 0.03f;
            m_fDispersion = 0.16f;
            m_CanonLocation = new Vector2(177.0f, 23.0f);

            m_WeaponIconSrcRect = new Rectangle(356, 714, 164, 58);
            m_WeaponDisabledIconSrcRect = new Rectangle(356, 635, 164, 58);
            m_WeaponAmmoSrcRect = new Rectangle(140, 154, 66, 53);

            m_ThrowBulletCases = true;
            m_BulletCaseSprIndex = SpriteDict.BulletCase01;
            m_BulletCaseThrowAngle = 65.0f;
            m_BulletCaseOrigin = new Vector2(68.0f, 40.0f);

            m_TrailSize = 3;
            m_ImpactParticles = 10;

            m_fWarmTime = 1.0f;
            m_bPlayNoAmmoSound = false;

            m_iRewardSpr = SpriteDict.GatlingWeapon01;

            m_ShootCues = new List<string>();
            m_ShootCues.Add("Gatling");
            m_ShootUpCue = "GatlingUp";
            m_ShootDownCue = "GatlingDown";
            m_ShootDrill = "GatlingDrill";
        }


        public override FXEffect SetupShootFlareEffect(Vector2 origin, Vector2 direction)
        {
            // WrapAngle keeps the atan2 result in -pi..pi, and a zero direction gives angle 0. The
            // effect is built with 1.25 where the pistol uses 0.6.
            float angle = MathHelper.WrapAngle((float)Math.Atan2(direction.Y, direction.X));
            PistolFlareEffect effect = new PistolFlareEffect(origin, angle, 1.25f, 0.05f);

            return effect;
        }
    }
}
