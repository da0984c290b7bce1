/*
 * Draws a single flare sprite at a fixed world point for a set time: the constructor stores
 * position, rotation, scale and duration and looks up the Flare01 sprite once, Update counts
 * elapsed time and reports whether the flare lives on, and Draw renders it offset by the view.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace ZombieP
{
    public class PistolFlareEffect : FXEffect
    {
        protected float m_fDuration;
        protected float m_fLifeTime;
        protected float m_fRotation;
        protected float m_fScale;
        protected Vector2 m_origin;
        protected Vector2 m_target;

        protected SpriteDef m_spriteDef;

        public PistolFlareEffect(Vector2 origin, float rotation, float scale, float duration)
        {
            m_origin = origin;
            m_fLifeTime = 0.0f;
            m_fDuration = duration;
            m_fRotation = rotation;
            m_fScale = scale;

            m_spriteDef = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Flare01);
        }

        public override bool Update(float fDeltaTime)
        {
            m_fLifeTime += fDeltaTime;

            // True until the summed time reaches the duration; e.g. duration 0.1 at 0.016 per call
            // returns false on the seventh call (0.112).
            return m_fLifeTime < m_fDuration;
        }

        public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            // Subtracting the view origin turns the world point into a screen point; the rotation
            // is in radians about the sprite's pivot.
            Vector2 drawLocation = m_origin - ViewLocation;

            batch.Draw(m_spriteDef.texture, drawLocation, m_spriteDef.srcRect, Color.White, m_fRotation, m_spriteDef.pivot, m_fScale, SpriteEffects.None, 0.0f);
        }
    }
}
