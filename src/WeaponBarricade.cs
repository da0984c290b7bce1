/*
 * Barricade weapon with one launchable charge and no bullet cases. It keeps a stack of Barricade
 * objects: AddBarricade pushes onto the end, and RemoveBarricade takes back the most recent one,
 * or null when none remain.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class WeaponBarricade : Weapon
    {
        protected List<Barricade> m_Barricades;

        public WeaponBarricade()
            : base()
        {
            m_name = TextDict.TXT_WeaponBarricade;
            m_DefaultAmmo = 1;
            m_Ammo = m_DefaultAmmo;
            m_bLaunchable = true;
            m_CanonLocation = new Vector2(56.0f, 15.0f);
            
            m_WeaponIconSrcRect = new Rectangle(90, 699, 45, 56);
            m_WeaponDisabledIconSrcRect = new Rectangle(137, 699, 45, 56);
            m_WeaponAmmoSrcRect = new Rectangle(207, 88, 66, 53);

            m_ThrowBulletCases = false;
            
            m_iRewardSpr = SpriteDict.BarricadeWeapon01;
            m_Barricades = new List<Barricade>();
        }


        public void AddBarricade(Barricade barricade)
        {
            m_Barricades.Add(barricade);
        }


        public Barricade RemoveBarricade()
        {
            Barricade barricade = null;
            if (m_Barricades.Count > 0)
            {
                barricade = m_Barricades[m_Barricades.Count-1];
                // List.Remove drops the first matching entry, which is an earlier slot if this
                // instance was added more than once.
                m_Barricades.Remove(barricade);
            }
            return barricade;
        }
    }
}
