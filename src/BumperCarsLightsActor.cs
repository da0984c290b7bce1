/*
 * Blinks two light sprites at fixed world positions by swapping their alphas every 0.2 s. The
 * alphas start at 0 and 1, so one sprite is always fully lit and the other hidden.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace ZombieP
{
	public class BumperCarsLightsActor : Actor
	{
		private float m_fLightSinOffset;
		private float m_fAlpha1;
		private float m_fAlpha2;
		protected SpriteDef m_sprLights1;
		protected SpriteDef m_sprLights2;
		
		public BumperCarsLightsActor ()
		{
			m_fAlpha1 = 0.0f;
			m_fAlpha2 = 1.0f;
			m_sprLights1 = Game1.Instance.SpriteDict.GetSprDef ( SpriteDict.BumperCarsLights1 );
			m_sprLights2 = Game1.Instance.SpriteDict.GetSprDef ( SpriteDict.BumperCarsLights2 );
		}
		
		public override void Update ( float fDeltaTime )
		{
			m_fLightSinOffset += fDeltaTime;
			
			// The timer resets to zero rather than subtracting 0.2, so time past the threshold is
			// dropped and the blink period grows slightly with long frames.
			if ( m_fLightSinOffset >= 0.2f )
			{
				m_fLightSinOffset = 0.0f;
				
				float temp = m_fAlpha1;
				
				m_fAlpha1 = m_fAlpha2;
				m_fAlpha2 = temp;
			}
		}
		
		public override void Draw ( SpriteBatch batch, Vector2 ViewLocation )
		{
			// These are world coordinates. Subtracting the view location turns them into screen
			// positions, so the lights scroll with the level.
			Vector2 loc = new Vector2( 2279, 393 ) - ViewLocation;
			batch.Draw ( m_sprLights1.texture, loc, m_sprLights1.srcRect, MathUtils.CreateColor ( Color.White, m_fAlpha1 ) );
			Vector2 loc2 = new Vector2 ( 2293, 393 ) - ViewLocation;
			batch.Draw ( m_sprLights2.texture, loc2, m_sprLights2.srcRect, MathUtils.CreateColor ( Color.White, m_fAlpha2 ) );
		}
	}
}
