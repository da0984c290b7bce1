/*
 * Configures the pistol through inherited Weapon fields: a cadence value of 0.4 against the
 * machine gun's 0.075, a damage multiplier of 0.4, no dispersion, one shoot cue, bullet-case
 * ejection and a small muzzle flare.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class WeaponPistol : Weapon
    {

        public WeaponPistol()
            : base()
        {
            m_name = TextDict.TXT_WeaponPistol;
            m_bLaunchable = false;
            m_DefaultAmmo = -1;
            // Ammo is copied from the default as it stands, without the multiplier the machine gun
            // applies.
            m_Ammo = m_DefaultAmmo;
            m_fCadence = 0.4f;
            m_fDamageMultiplier = 0.4f;
            m_fDisplacement = 5.0f;
            m_fDisplacementAngle = 0.025f;
            m_fDispersion = 0.0f;
            m_CanonLocation = new Vector2(91.0f, 3.0f);

            m_WeaponIconSrcRect = new Rectangle(0, 580, 58, 54);
            m_WeaponDisabledIconSrcRect = new Rectangle(67, 580, 58, 54);

            m_ThrowBulletCases = true;
            m_BulletCaseSprIndex = SpriteDict.BulletCase01;
            m_BulletCaseThrowAngle = 45.0f;
            m_BulletCaseOrigin = new Vector2(70.0f, 3.0f);

            m_TrailSize = 1;

            
            m_iRewardSpr = SpriteDict.PistolWeapon01;

            m_ShootCues = new List<string>();
            m_ShootCues.Add("Pistol");
        }


        public override FXEffect SetupShootFlareEffect(Vector2 origin, Vector2 direction)
        {
            // Same flare setup as the machine gun, but with 0.6 instead of 1.25 as the third
            // argument.
            float angle = MathHelper.WrapAngle((float)Math.Atan2(direction.Y, direction.X));
            PistolFlareEffect effect = new PistolFlareEffect(origin, angle, 0.6f, 0.05f);

            return effect;
        }

    }
}
