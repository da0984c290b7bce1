/*
 * A ZombieWorker variant whose m_weaponReward is a new WeaponBarricade.
 */
namespace ZombieP
{
	public class ZombieWorkerBarricade : ZombieWorker
	{
		public ZombieWorkerBarricade ()
		{
			m_weaponReward = new WeaponBarricade();
		}
	}
}
