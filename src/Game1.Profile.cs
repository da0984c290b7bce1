/*
 * Game1's constructor registers the first instance as the shared Instance, loads the profile and
 * reads two display limits from one registry key. The ability and upgrade helpers bump a per-index
 * counter and save immediately.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace ZombieP
{
    public delegate void ObjectAction(object obj);

    public partial class Game1 : Game
    {
        public static Char[] NonDigits = { '.', '-', '_', '(', ')', ' ', '~', '!', '@', '#' };

        public static Game1 Instance { get; set; }

        public Game1()
        {
            // Only the first Game1 built becomes Instance, and later ones leave it unchanged.
            if (Instance == null)
            {
                Instance = this;
            }

            LoadProfile();
            int iMaxSavesDisplayed;
            // The returned value sets the team-score limit and the out value sets the team-wave
            // limit.
            MaxTeamScoresDisplayed = ReadMaxValueFromReg(RegKeyMaxTeamScores, out iMaxSavesDisplayed);
            MaxTeamWavesDisplayed = iMaxSavesDisplayed;  
        }

#region Abilities stuff

        public void AddPotion(int potion)
        {
            // The potion index must be valid for Abilities.Potions. Saving straight after the
            // increment keeps the stored profile in step.
            Abilities.Potions[potion]++;
            SaveAbilities();
        }

        // Upgrades stuff

        public void UpgradeCurrent(int weapon)
        {
            // Increments the upgrade level for this weapon index and persists it at once.
            ProfileData.Upgrades[weapon]++;
            SaveUpgrades();
        }

        public void UnlockUpgrade(int weapon)
        {
            ProfileData.Upgrades[weapon]++;
            SaveUpgrades();
        }
#endregion
    }
}
