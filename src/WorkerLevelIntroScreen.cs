/*
 * Implements a single-stage intro screen shown before play. It draws a menu image, one
 * zombie-table entry and a continue button. Pressing select closes the screen and hands control
 * back to the current level.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP {
    public class WorkerLevelIntroScreen : Screen {

        protected int m_iStage;
        public WorkerLevelIntroScreen() {
            m_bClosed = false;
            ResetInputStatus();
            GotoStage(0);
        }

        public override void Draw(SpriteBatch batch) {
            // Only stage 0 draws anything. Any other m_iStage value leaves the screen blank.
            switch (m_iStage) {
                case 0:
                    batch.Draw(Game1.Menus[11], Vector2.Zero, Color.White);

                    TZombieTable Table = Game1.Instance.ZombieTable[2];
                    MenuHelper.DrawZombieInfo(Table, batch);

                    DrawContinueButton(batch);
                    break;
            }
        }

        private void GotoStage(int stage) {
            m_iStage = 0;
        }

        public override bool OnSelectPressed() {
            StartLevel();
            return true;
        }

        /// <summary>
        /// The screen marks itself closed first, then unpauses the level, swaps the audio
        /// categories and starts the level music.
        /// </summary>
        private void StartLevel() {
            m_bClosed = true;
            Game1.Instance.CurrentGameLevel.UnPause();
            Game1.Instance.Audio.FadeInGameCategory();
            Game1.Instance.Audio.FadeOutMenuCategory();
            Game1.Instance.CurrentGameLevel.PlayLevelMusic();
        }
    }
}
