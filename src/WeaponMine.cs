/*
 * Configures a launchable mine weapon with one charge, set directly rather than through the ammo
 * multiplier, along with its icon rectangles and reward sprite and no bullet-case ejection.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class WeaponMine : Weapon
    {

        public WeaponMine()
            : base()
        {
            m_name = TextDict.TXT_WeaponMine;
            m_bLaunchable = true;
            m_DefaultAmmo = 1;
            m_Ammo = m_DefaultAmmo;
            m_CanonLocation = new Vector2(60.0f, 15.0f);

            m_WeaponIconSrcRect = new Rectangle(64, 761, 62, 63);
            m_WeaponDisabledIconSrcRect = new Rectangle(0, 761, 62, 63);
            m_WeaponAmmoSrcRect = new Rectangle(208, 155, 66, 53);

            m_ThrowBulletCases = false;

            
            m_iRewardSpr = SpriteDict.MineWeapon01;
        }
    }
}
