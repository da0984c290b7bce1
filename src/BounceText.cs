/*
 * Displays centred text that falls from the top of the screen with constant acceleration, bounces
 * on the vertical midpoint and fades in over its first second. Motion runs only while the base
 * Update returns true, and stops once the text has landed seven times.
 */
using Microsoft.Xna.Framework;

namespace ZombieP
{
	public class BounceText : BaseText
	{
		protected float m_fTime;
		protected float m_fSpeed;
		protected float m_fFadeTime;
		protected float m_fWaitTime;
		protected int	m_bounceCount;
		
		public BounceText ( string text, Color color )
		{
			Text = text;
			Location = new Vector2 ( Game1.ViewportWidth >> 1, 0 );
			Color = color;
			Centered = true;
			m_fTime = 0;
			m_fSpeed = 0;
			m_bounceCount = 0;
		}
		
		public override bool Update ( float fDeltaTime )
		{
			bool ret = base.Update( fDeltaTime );
			
			if ( ret == true )
			{
				// After the seventh landing the text stays put at the midpoint; each bounce halves
				// the speed, so the last hops are already small.
				if ( m_bounceCount < 7 )
				{
					m_fTime += fDeltaTime;
					m_fSpeed += 800 * fDeltaTime; // gravity accel
					
					float newY = Location.Y + m_fSpeed * fDeltaTime; // update pos
					
					// Only downward motion counts as a landing. For example, hitting at 400
					// units/s sends it back up at 200, and the rising text is not snapped back.
					if ( m_fSpeed > 0.0f && newY >= (Game1.ViewportHeight >> 1) ) // collision with floor?
					{
						m_fSpeed *= -0.5f; // Bounce effect (decrease speed)
						newY = Game1.ViewportHeight >> 1;
						
						m_bounceCount++;
					}
					Location = new Vector2 ( Game1.ViewportWidth >> 1, newY );
					
					Color = MathUtils.CreateColor( Color, MathHelper.Clamp ( m_fTime, 0.0f, 1.0f ) ); // Increase alpha
				}				
			}
			return ret;
		}
	}
}
