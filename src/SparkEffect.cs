/*
 * Draws a spark sprite that shrinks at a fixed rate and ends when its scale reaches zero. Its
 * position is either a world point or an offset in a linked part's local space. The offset is
 * converted on each Draw, so the spark follows the part.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class SparkEffect : FXEffect
    {
        protected Color m_color;
        protected float m_fScale;
        protected float m_fScaleSpeed;
        protected Vector2 m_location;

        protected SpriteDef m_sprSpark;

        protected ActorPart m_LinkedPart;

        public SparkEffect(Vector2 location, ActorPart linkedPart, float scale, float scaleSpeed, Color color)
        {
            m_color = color;
            m_fScale = scale;
            m_fScaleSpeed = scaleSpeed;
            m_location = location;
            m_LinkedPart = linkedPart;

            m_sprSpark = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Spark01);
        }

        public override bool Update(float fDeltaTime)
        {
            // A scale of 1 with a speed of 4 lasts 0.25 seconds.
            m_fScale -= m_fScaleSpeed * fDeltaTime;

            return m_fScale > 0;
        }

        public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            // With no linked part, m_location is used directly as a world position.
            Vector2 linkedLocation = m_LinkedPart != null ? m_LinkedPart.LocalToWorld(m_location) : m_location;
            Vector2 finalLocation = (linkedLocation - ViewLocation);


            batch.Draw(m_sprSpark.texture, finalLocation, m_sprSpark.srcRect, m_color,
                        0,
                        m_sprSpark.pivot, m_fScale, SpriteEffects.None, 0);

        }
    }
}
