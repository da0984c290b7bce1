/*
 * A Rambo zombie variant that rewards a machine gun and uses its own body source rectangle and
 * pivot.
 */
using Microsoft.Xna.Framework;

namespace ZombieP
{
    public class ZombieRamboGatling : ZombieRambo
    {
        public ZombieRamboGatling()
        {
            m_weaponReward = new WeaponMachineGun();

            // POSE 06 (OK)
            m_Body.SourceRectangle = new Rectangle(110, 86, 91, 96);
            m_Body.Pivot = new Vector2(33, 77);
        }
    }
}
