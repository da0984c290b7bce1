/*
 * Spawns a burst of sprite particles that fly out in a cone, fall under gravity, turn to face
 * their motion and fade until none remain. The constructor fixes each particle's direction and
 * speed. Update moves and fades them, drops each one once its alpha would go below zero, and
 * reports whether any are left. Draw renders the survivors relative to the view.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
	public class BullectImpactEffect : FXEffect
	{
		public class TParticle
		{
			public Vector2 location;
			public Vector2 velocity;
			public float rotation;
			public float scale;
			public Color color;
		}

		public BullectImpactEffect(int particleCount,
								   Vector2 location,
								   Vector2 direction,
								   float spread,
								   Color color,
								   float scale,
								   float initialSpeed,
								   float speed,
								   float fadeSpeed)
		{
			m_sprDef = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.BulletTrailParticle01);
			m_particles = new List<TParticle>();
			m_fFadeSpeed = fadeSpeed;

			float direction_z_rotation = MathHelper.WrapAngle((float)Math.Atan2(direction.Y, direction.X));

			for (int x = 0; x < particleCount; x++)
			{
				TParticle part = new TParticle();
				part.location = location;
				// The angle is spread uniformly across a cone centred on the direction: with
				// spread 0.5, a particle leaves within 0.25 radians on either side.
				float direction_z_rotation_arc = ((float)Game1.Instance.Rand.NextDouble() * spread - (spread * 0.5f)) + direction_z_rotation;

				Vector2 particleDirection = new Vector2((float)Math.Cos(direction_z_rotation_arc),
														(float)Math.Sin(direction_z_rotation_arc));

				// Speed falls between initialSpeed and initialSpeed + speed.
				part.velocity = particleDirection * (initialSpeed + (float)Game1.Instance.Rand.NextDouble() * speed);
				part.scale = scale;
				part.color = color;
				m_particles.Add(part);
			}
		}

		public override bool Update(float fDeltaTime)
		{
			int index = 0;
			while (index < m_particles.Count)
			{
				TParticle part = m_particles[index];
				
				// Alpha drops by fadeSpeed per second, so a fully opaque particle with fadeSpeed 2
				// lives about half a second.
				float nextTransparency = part.color.ToVector4().W - m_fFadeSpeed*fDeltaTime;
				if (nextTransparency >= 0.0f)
				{
					part.color = Color.Lerp(MathUtils.CreateColor(part.color, nextTransparency), MathUtils.CreateColor(part.color, nextTransparency), fDeltaTime);
				
					Vector2 dv = part.velocity;
					dv.Normalize();
					float angle = (float)Math.Atan2(dv.Y, dv.X);
					part.rotation = angle;
				
					part.location += part.velocity*fDeltaTime;

					// Constant acceleration of 750 units per second squared along +Y. It is
					// applied after moving, so it takes effect on the next frame.
					part.velocity += new Vector2(0.0f, 750.0f * fDeltaTime);
					
					index++;
				}
				else
				{
					// The index is not advanced here because the next particle shifts into this
					// slot.
					m_particles.RemoveAt(index);
				}
			}

			return m_particles.Count > 0;
		}

		public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
		{
			foreach (TParticle p in m_particles)
			{
				Vector2 renderLocation = (p.location - ViewLocation);
				batch.Draw(m_sprDef.texture,
						   renderLocation,
						   m_sprDef.srcRect,
						   p.color,
						   p.rotation,
						   m_sprDef.pivot,
						   p.scale,
						   SpriteEffects.None,
						   0.0f);
			}
		}

		protected float m_fFadeSpeed;
		protected SpriteDef m_sprDef;
		protected List<TParticle> m_particles;
	}
}
