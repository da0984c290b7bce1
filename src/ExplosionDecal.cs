/*
 * Places an explosion scorch sprite centred on a point, trimmed to the single largest piece that
 * the level's collision clipping leaves visible, and fades it out over time. The clipped piece is
 * stored in texture coordinates so Draw can offset it back to where it sat inside the full decal.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
	public class ExplosionDecal : FXEffect
	{
		public ExplosionDecal(Vector2 location, float scale)
		{
			m_location = location;
			m_fLifeTime = 0.0f;
			m_scale = scale;
			m_spr = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.ExplosionDecal01);

			// Half sizes use an integer shift, so an odd width of 65 gives a 32-pixel offset.
			Vector2 topLeft = new Vector2(m_location.X - (m_spr.srcRect.Width >> 1), m_location.Y - (m_spr.srcRect.Height >> 1));
			Rectangle decalRect = new Rectangle((int)topLeft.X, (int)topLeft.Y, m_spr.srcRect.Width, m_spr.srcRect.Height);
			List<Rectangle> clippedRects = Game1.Instance.CurrentGameLevel.Collision.ClipDecal(decalRect);

			//keep the largest visible piece
			int bestIndex = -1;
			int index = 0;
			float bestArea = 0.0f;
			foreach (Rectangle rect in clippedRects)
			{
				float area = rect.Width * rect.Height;
				if (bestIndex == -1 || area > bestArea)
				{
					bestIndex = index;
					bestArea = area;
				}
				index++;
			}

			// If no piece has positive area, m_Clipped stays an empty rectangle.
			if (bestArea > 0.0f)
			{
				Rectangle best = clippedRects[bestIndex];
				// Converts the piece from world space to texture space. With srcRect at (100,50),
				// top-left at (168,168) and the best piece at (180,168,52,64), the result is
				// (112,50,52,64).
				m_Clipped = new Rectangle(m_spr.srcRect.X + best.X - (int)topLeft.X,
										  m_spr.srcRect.Y + best.Y - (int)topLeft.Y,
										  best.Width,
										  best.Height);
			}
		}

		public override bool Update(float fDeltaTime)
		{
			m_fLifeTime += fDeltaTime;
			// Returns false once the lifetime reaches the game-wide decal duration.
			return m_fLifeTime < Game1.ExplosionDecalDuration;
		}

		public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
		{
			// Reverses the constructor's mapping: the example piece's texture offset of (12,0)
			// puts it back at world (180,168) before the view is subtracted.
			Vector2 renderLocation = m_location
									 - new Vector2((float)(m_spr.srcRect.Width >> 1), (float)(m_spr.srcRect.Height >> 1))
									 - ViewLocation
									 + new Vector2((float)(m_Clipped.X - m_spr.srcRect.X), (float)(m_Clipped.Y - m_spr.srcRect.Y));

			// Alpha stays at 0.9 until 7 seconds of life, then falls linearly to 0 at 8 seconds.
			batch.Draw(m_spr.texture,
					   renderLocation,
					   m_Clipped,
					   new Color(1.0f, 1.0f, 1.0f, 0.9f * MathHelper.Clamp(8.0f - m_fLifeTime, 0.0f, 1.0f)),
					   0.0f,
					   Vector2.Zero,
					   m_scale,
					   SpriteEffects.None,
					   0.0f);
		}

		protected float m_scale;
		protected float m_fLifeTime;
		protected Vector2 m_location;
		protected SpriteDef m_spr;
		protected Rectangle m_Clipped;
	}
}
