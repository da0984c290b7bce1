/*
 * Shows an intro card over a menu image while the current level is paused: the table entry at
 * index 7 is drawn with a continue button. On select, the screen closes, the level resumes and
 * audio moves from the menu category to the game category.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ZombieP
{
	public class BumperCarLevelIntroScreen : Screen
	{
		protected int m_iStage;

		public BumperCarLevelIntroScreen()
			: base()
		{
			m_bClosed = false;
			ResetInputStatus();

			GotoStage(0);
		}

		public override void Draw(SpriteBatch batch)
		{
			// Only stage 0 draws anything, and GotoStage leaves m_iStage at 0.
			if( m_iStage == 0 )
			{
				batch.Draw(Game1.Menus[11], new Vector2(0, 0), Color.White );

				TZombieTable table = Game1.Instance.ZombieTable[7];
				MenuHelper.DrawZombieInfo(table, batch);
				DrawContinueButton(batch);
			}
		}

		private void GotoStage( int stage )
		{
			m_iStage = 0;
		}

		public override bool OnSelectPressed()
		{
			StartLevel();
			return true;
		}

		private void StartLevel()
		{
			// The screen is marked closed before the level unpauses and the audio changes, and
			// then the level music starts.
			this.m_bClosed = true;
			Game1.Instance.CurrentGameLevel.UnPause();
			Game1.Instance.Audio.FadeInGameCategory();
			Game1.Instance.Audio.FadeOutMenuCategory();
			Game1.Instance.CurrentGameLevel.PlayLevelMusic();
		}
	}
}
