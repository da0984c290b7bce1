/*
 * Soldier zombie whose weapon reward is a shotgun holding 50 ammo.
 */
namespace ZombieP
{
    public class ZombieSoldierShotgun : ZombieSoldier
    {
        public ZombieSoldierShotgun()
        {
            m_weaponReward = new WeaponShotgun();
            m_weaponReward.Ammo = 50;
        }
    }
}
