/*
 * Shows an intro screen before a level starts, drawing a menu background with a zombie info panel
 * and a continue button. On select it closes itself, unpauses the current level, fades game audio
 * in and menu audio out, and starts the level music.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class PunkLevelIntroScreen : Screen
    {
        protected int m_iStage;

        public PunkLevelIntroScreen()
        {
            m_bClosed = false;

            ResetInputStatus();
            GotoStage(0);
        }

        public override void Draw(SpriteBatch batch)
        {
            // Only stage 0 has drawing; the zombie info comes from entry 4 of the zombie table.
            if (m_iStage == 0)
            {
                batch.Draw(Game1.Menus[11], Vector2.Zero, Color.White);

                TZombieTable zInfo = Game1.Instance.ZombieTable[4];
                MenuHelper.DrawZombieInfo(zInfo, batch);

                DrawContinueButton(batch);
            }
        }

        private void GotoStage(int stage)
        {
            m_iStage = 0;
        }

        public override bool OnSelectPressed()
        {
            StartLevel(); return true;
        }

        private void StartLevel()
        {
            m_bClosed = true;

            Game1.Instance.CurrentGameLevel.UnPause();
            Game1.Instance.Audio.FadeInGameCategory();
            Game1.Instance.Audio.FadeOutMenuCategory();

            // Level Music
            Game1.Instance.CurrentGameLevel.PlayLevelMusic();
        }
    }
}
