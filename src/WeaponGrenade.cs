/*
 * Defines a launchable weapon with one round of ammo. It also sets a muzzle offset, atlas
 * rectangles for its icons and ammo display, a reward sprite, and no ejected bullet casings.
 */
using Microsoft.Xna.Framework;

namespace ZombieP
{
	public class WeaponGrenade : Weapon
	{
		public WeaponGrenade ()
		{
			m_name = TextDict.TXT_WeaponGrenade;
			m_bLaunchable = true;
			m_DefaultAmmo = 1;
			// Ammo starts full, at the default of one.
			m_Ammo = m_DefaultAmmo;
			m_CanonLocation = new Vector2(56, 15);
			
			m_WeaponIconSrcRect = new Rectangle(0, 699, 43, 53 );
			m_WeaponDisabledIconSrcRect = new Rectangle(45, 699, 43, 53 );
			m_WeaponAmmoSrcRect = new Rectangle(130, 88, 66, 53 );
			
			m_iRewardSpr = SpriteDict.GrenadeWeapon01;
			m_ThrowBulletCases = false;
		}
	}
}
