/*
 * Pairs a weapon instance with a level, a screen stage and description text, all set by the
 * constructor.
 */
namespace ZombieP
{
	public class TWeaponTable
	{
		public int Level;
		public int ScreenStage;
		public Weapon Instance;
		public string Description;

        public TWeaponTable(int level, int stage, Weapon weapon, string desc)
        {
		    Level = level;
		    ScreenStage = stage;
		    Instance = weapon;
		    Description = desc;
		}
	}
}
