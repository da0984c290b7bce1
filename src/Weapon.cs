/*
 * Holds one gun's settings: fire rate, damage, recoil, spread, muzzle position, ammo limits,
 * price, icon rectangles, bullet-case ejection, trail and sound cues. Most are read-only
 * properties, so only subclasses set them. Two getters change the value as they read it:
 * DamageMultiplier applies a game-wide multiplier, and Dispersion is cut to a quarter for keyboard
 * and mouse. Ammo of -1 means unlimited. ConsumeAmmo then always succeeds; otherwise it spends one
 * round, or fails at zero. The Ammo setter caps at MaxAmmo only when MaxAmmo is positive.
 */
#region Using statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

/*
 * Weapon (base class for all guns)
 * 
 * This class provides information about the gun, such as its
 * rate of fire and any special recoil, critical hits, etc that
 * it has. This class is useful when dynamically creating new
 * game weapons (for instance, an unlockable reward or a
 * prize that you unlocked from a level).
 */

namespace ZombieP
{
    public class Weapon
    {
        protected bool m_bLaunchable;
        protected float m_fCadence;
        protected float m_fDamageMultiplier;
        protected float m_fDisplacement;
        protected float m_fDisplacementAngle;
        protected float m_fDispersion;
        protected Vector2 m_CanonLocation;
        protected int m_DefaultAmmo;
        /// <summary>
        /// -1 means unlimited, as ConsumeAmmo treats it.
        /// </summary>
        protected int m_Ammo;
        /// <summary>
        /// A value of 0 or less turns off the cap in the Ammo setter.
        /// </summary>
        protected int m_MaxAmmo;
        protected int m_Price;
        protected Rectangle m_WeaponIconSrcRect;
        protected Rectangle m_WeaponDisabledIconSrcRect;
        protected Rectangle m_WeaponAmmoSrcRect;
        protected string m_name;

        protected bool m_ThrowBulletCases;
        protected int m_BulletCaseSprIndex;
        protected float m_BulletCaseThrowAngle;
        protected Vector2 m_BulletCaseOrigin;
        protected int m_TrailSize;
        /// <summary>
        /// Starts at 3; the other fields keep C# defaults until a subclass sets them.
        /// </summary>
        protected int m_ImpactParticles = 3;
        protected float m_fWarmTime;

        protected string m_ShootUpCue;
        protected string m_ShootDownCue;
        protected string m_ShootDrill;
        /// <summary>
        /// Not created here, so ShootCues is null unless a subclass builds the list.
        /// </summary>
        protected List<string> m_ShootCues;

        protected bool m_bPlayNoAmmoSound = true;

        protected int m_iRewardSpr;

        public string Name
        {
            get { return m_name; }
        }

        public bool Launchable
        {
            get { return m_bLaunchable; }
        }

        public float Cadence
        {
            get { return m_fCadence; }
            set { m_fCadence = value; }
        }

        public float DamageMultiplier
        {
            // Returns the product, but the setter stores the unscaled base, so reading a value
            // back can differ from what was set. For example, base 2 with a global multiplier of
            // 1.5 reads 3.
            get { return m_fDamageMultiplier * Game1.Instance.WeaponDamageMultiplier; }
            set { m_fDamageMultiplier = value; }
        }

        public float Displacement
        {
            get { return m_fDisplacement; }
            set { m_fDisplacement = value; }
        }

        public float DisplacementAngle
        {
            get { return m_fDisplacementAngle; }
            set { m_fDisplacementAngle = value; }
        }

        public Vector2 CanonLocation
        {
            get { return m_CanonLocation; }
            set { m_CanonLocation = value; }
        }

        public float Dispersion
        {
            get 
            {
                // Every input method except keyboard and mouse gets the full spread; with the
                // mouse, 0.2 becomes 0.05.
                if (Game1.Instance.InputMethod != Game1.EInputMethod.KEYB_MOUSE)
                {
                    return m_fDispersion;
                }
                else
                {
                    return m_fDispersion * 0.25f;
                }
            }
            set { m_fDispersion = value; }
        }

        public int MaxAmmo
        {
            get { return m_MaxAmmo; }
        }

        public int DefaultAmmo
        {
            get { return m_DefaultAmmo; }
        }

        public int Ammo
        {
            get { return m_Ammo; }
            set
            {
                m_Ammo = value;

                // For example, max 30 with 45 set stores 30. Negative values, -1 included, pass
                // unchanged, so unlimited ammo can still be set.
                if (m_MaxAmmo > 0)
                {
                    m_Ammo = Math.Min(m_Ammo, m_MaxAmmo);
                }
            }
        }

        public int Price
        {
            get { return m_Price; }
        }

        public Rectangle WeaponIconSrcRect
        {
            get { return m_WeaponIconSrcRect; }
        }

        public Rectangle WeaponDisabledIconSrcRect
        {
            get { return m_WeaponDisabledIconSrcRect; }
        }

        public Rectangle WeaponAmmoSrcRect
        {
            get { return m_WeaponAmmoSrcRect; }
        }

        public bool ThrowBulletCases
        {
            get { return m_ThrowBulletCases; }
        }

        public int BulletCaseSprIndex
        {
            get { return m_BulletCaseSprIndex; }
        }

        public float BulletCaseThrowAngle
        {
            get { return m_BulletCaseThrowAngle; }
        }

        public Vector2 BulletCaseOrigin
        {
            get { return m_BulletCaseOrigin; }
        }

        public int TrailSize
        {
            get { return m_TrailSize; }
        }

        public int ImpactParticles
        {
            get { return m_ImpactParticles; }
        }

        public float WarmTime
        {
            get { return m_fWarmTime; }
        }

        public List<string> ShootCues
        {
            get { return m_ShootCues; }
        }

        public string ShootUpCue
        {
            get { return m_ShootUpCue; }
        }

        public string ShootDownCue
        {
            get { return m_ShootDownCue; }
        }

        public string ShootDrill
        {
            get { return m_ShootDrill; }
        }

        public bool PlayNoAmmoCue
        {
            get { return m_bPlayNoAmmoSound; }
        }

        public int RewardSpr
        {
            get { return m_iRewardSpr; }
        }

        public bool ConsumeAmmo()
        {
            // Unlimited ammo succeeds without changing the count.
            if (m_Ammo == -1)
            {
                return true;
            }

            if (m_Ammo > 0)
            {
                m_Ammo--;

                return true;
            }

            // Fails at 0, and at any negative count other than -1, leaving the count as it is.
            return false;
        }

        /// <summary>
        /// The base class gives no effect object; subclasses override it to create one.
        /// </summary>
        public virtual FXEffect SetupShootFlareEffect(Vector2 origin, Vector2 direction)
        {
            return null;
        }
    }
}
