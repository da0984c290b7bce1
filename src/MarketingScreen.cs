/*
 * Shows a marketing background in trial mode. After a two-second delay it adds either an exit
 * button or a back button, chosen by the constructor flag. Update switches to the main menu as
 * soon as the game leaves trial mode; otherwise it advances the timer that both drawing and input
 * check. Stage 1 shows a no-purchase-privileges message box, which Select dismisses back to stage
 * 0.
 */
#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

#endregion

namespace ZombieP
{
	public class MarketingScreen : Screen
	{
		protected int m_iStage;
		protected float m_fTimeToExit;
		private static float TimeToExit = 2.0f;
		protected Texture2D m_Background;

        protected bool m_bCanExit;

        public MarketingScreen(bool bCanExit)
		{
			m_fTimeToExit = 0f;

			m_bClosed = false;
            m_bCanExit = bCanExit;
            GotoStage(0);
			m_Background = Game1.Instance.Content.Load<Texture2D>("menus/Marketing2");
		}

		public override bool Update(float fDeltaTime)
		{
			if(Game1.Instance.IsTrialMode == false)
			{
				Game1.Instance.OpenScreen(new MainMenuScreen(true));
				return false;
			}
			// GotoStage never resets this timer, so returning from stage 1 does not restart the
			// delay.
			m_fTimeToExit += fDeltaTime;
			return base.Update(fDeltaTime);
		}

		public override void Draw(SpriteBatch batch)
		{
			batch.Draw(m_Background, Vector2.Zero, Color.White);

			if(m_iStage == 0)
			{
				// Drawing uses <= while the handlers test >, so at exactly 2.0 seconds no button
				// is drawn and no input is accepted.
				if(m_fTimeToExit <= TimeToExit)
					return;
                if (m_bCanExit)
                {
                    DrawExitBackPurchaseButton(batch);
                    return;
                }

                DrawBackButton(batch);
			}
			else if(m_iStage == 1)
			{
				DrawMessageBox(TextDict.TXT_NoPurchasePrivileges, Color.White, 1, SpriteDict.MsgBoxIcon01, true, batch);
			}
		}

		private void GotoStage(int stage)
		{
			m_iStage = stage;
			ResetInputStatus();
		}

		public override bool OnSelectPressed()
		{
			if(m_iStage == 0)
			{
                // Without the exit flag, Select does nothing in stage 0, and only Back leaves the
                // screen.
                if (m_bCanExit)
                {
                    if (m_fTimeToExit > TimeToExit)
                    {
                        m_bClosed = true;
                        Game1.Instance.Exit();
                        return true;
                    }
                }
			}
			else if(m_iStage == 1)
			{
				GotoStage(0);
				return true;
			}

			return false;
		}

		public override bool OnBackPressed()
		{
			if(m_iStage == 0)
			{
				if(m_fTimeToExit > TimeToExit)
				{
					m_bClosed = true;
					Game1.Instance.OpenScreen(new MainMenuScreen(true));
					return true;
				}
			}

			return false;
		}
        
		public override bool OnXPressed()
		{
			return false;
		}
	}
}
