/*
 * Shows a single survivors info page with a continue button; any select press closes it, resumes
 * the level, fades game audio in and menu audio out, and starts the level music.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace ZombieP
{
    public class SurvivorsLevelIntroScreen : Screen
    {
        //0 - main page
        protected int m_iStage;


        public SurvivorsLevelIntroScreen()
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

                MenuHelper.DrawSurvivorsInfo(batch);

                DrawContinueButton(batch);
            }

        }

        private void GotoStage(int stage)
        {
            // Every argument falls to the default case, so the screen stays on stage 0.
            switch (stage)
            {
                default: m_iStage = 0;
                    break;
            }
        }

        public override bool OnSelectPressed()
        {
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
