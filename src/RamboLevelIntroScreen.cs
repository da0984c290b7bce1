/*
 * Shows a single intro page with entry 5 of the zombie table and a continue button; the first
 * select press closes the screen, resumes the level, switches the audio categories over and starts
 * the music.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace ZombieP
{
    public class RamboLevelIntroScreen : Screen
    {
        
        //0 - Zombie info
        protected int m_iStage; 

        public RamboLevelIntroScreen()
            : base()
        {
            m_bClosed = false;

            ResetInputStatus();

            //Select Stage
            GotoStage(0);
        }

        public override void Draw(SpriteBatch batch)
        {
            if (m_iStage == 0)
            {
                batch.Draw(Game1.Menus[11], Vector2.Zero, Color.White);

                TZombieTable zomb = Game1.Instance.ZombieTable[5];
                MenuHelper.DrawZombieInfo(zomb, batch);

                DrawContinueButton(batch);
            }
        }

        private void GotoStage(int stage)
        {
            m_iStage = 0;
        }

        public override bool OnSelectPressed()
        {
            // With only one page, every select press starts the level and is reported as handled.
            StartLevel();
            return true;    
        }

        private void StartLevel()
        {
            m_bClosed = true;
            Game1.Instance.CurrentGameLevel.UnPause();
            Game1.Instance.Audio.FadeInGameCategory();
            Game1.Instance.Audio.FadeOutMenuCategory();
            Game1.Instance.CurrentGameLevel.PlayLevelMusic();
        }
    }
}
