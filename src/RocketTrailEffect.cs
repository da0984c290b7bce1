/*
 * Draws a fading trail of sprites. AddParticle drops a white sprite at a point with a random
 * rotation, Update ages the particles and removes spent ones, and Draw renders the rest relative
 * to the view location. Update returns false once no particle is left.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
   public class RocketTrailEffect : FXEffect
   {
      public class TParticle
      {
         public Vector2 location;
         public Color color;
         public float scale;
         public float rotation;
      }

      protected SpriteDef m_SpriteDef;
      protected List<TParticle> m_Particles;

      public RocketTrailEffect()
      {
         m_Particles = new List<TParticle>();
         m_SpriteDef = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.RocketTrail01);
      }

      public void AddParticle(Vector2 location)
      {
         TParticle particle = new TParticle();
         particle.color = Color.White;
         particle.location = location;
         particle.rotation = (float)(Game1.Instance.Rand.NextDouble() * 2.0 * System.Math.PI);
         particle.scale = 0.75f;

         m_Particles.Add(particle);
      }

      public override bool Update(float fDeltaTime)
      {
         int id = 0;
         while (id < m_Particles.Count)
         {
            TParticle particle = m_Particles[id];
            // Alpha falls by 0.3 per second, so a particle starting at alpha 1 lasts about 3.3
            // seconds. Meanwhile its color drifts toward black and its scale grows from 0.75 by
            // 0.3 per second.
            float toAlpha = particle.color.ToVector4().W - fDeltaTime * 0.3f;
            if (toAlpha >= 0)
            {
               particle.color = MathUtils.CreateColor(Color.Lerp(particle.color, Color.Black, fDeltaTime * 0.2f), toAlpha);
               particle.scale += fDeltaTime * 0.3f;
               particle.rotation += 0.5f * fDeltaTime;

               // The index advances only when the particle is kept, because RemoveAt shifts the
               // next particle into this slot.
               id++;
            }
            else
            {
               m_Particles.RemoveAt(id);
            }
         }

         return (m_Particles.Count > 0);
      }

      public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
      {
         foreach (TParticle part in m_Particles)
         {
            Vector2 fLocation = part.location - ViewLocation;
            batch.Draw(m_SpriteDef.texture, fLocation, m_SpriteDef.srcRect, part.color, part.rotation, m_SpriteDef.pivot, part.scale, SpriteEffects.None, 0);
         }
      }
   }
}
