/*
 * Soldier zombie whose weapon reward is a new WeaponUzi.
 */
using Microsoft.Xna.Framework;

namespace ZombieP
{
   public class ZombieSoldierUzi : ZombieSoldier
   {
      public ZombieSoldierUzi()
      {
         m_weaponReward = new WeaponUzi();
      }
   }
}
