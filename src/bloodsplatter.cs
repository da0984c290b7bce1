/*
 * Places a blood splatter sprite at a world point and fades it out over its life. Each new
 * splatter takes the next of five texture slots from a counter shared by every instance. It shifts
 * its position so the sprite is centred across the point and raised above it, and asks the level
 * collision whether that rectangle is accepted. Update reports the splatter alive only while that
 * check passed and its life time is under Game1.BloodSplatterDuration.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class BloodSplatter : FXEffect
    {
        //*********************************

        protected       int             m_myIndex;
        protected       float           m_fLifeTime;
        protected       float           m_fScale;
        protected       Color           m_Color;
        protected       Vector2         m_location;
        protected       Rectangle       m_SrcRectangle;
        protected       bool            m_bValid;

        /// <summary>
        /// Shared by all splatters; it cycles 0 to 4 and picks both the source rectangle and the
        /// texture slot.
        /// </summary>
        private static int              m_splatterIndex = 0;

        
        //*********************************
        public
        BloodSplatter(Vector2 location, Color color, float scale)
        {
            Init(location, color, scale);
        }
        
        
        //*********************************
        public override
        bool
        Update(float fDeltaTime )
        {
            // Update the blood splatter life time
            m_fLifeTime += fDeltaTime;

            // Return if the blood splatter is still alive
            return m_bValid && m_fLifeTime < Game1.BloodSplatterDuration;
        }

        //*********************************
        public override
        void
        Draw( SpriteBatch batch, Vector2 ViewLocation )
        {
            Vector2 DrawLocation = m_location - ViewLocation;
            // The value passed with m_Color is 5 minus life time, clamped to 0..m_fScale: with
            // scale 1 it stays 1 until 4 seconds, is 0.5 at 4.5 and is 0 from 5 on.
            batch.Draw(Game1.MiscTextures[m_myIndex], DrawLocation, m_SrcRectangle, MathUtils.CreateColor(m_Color, MathHelper.Clamp(5.0f - m_fLifeTime, 0.0f, m_fScale)));
        }
        
        //*********************************
        private void Init(Vector2 location, Color color, float scale)
        {
            m_location	= location;
            m_Color		= color;
            m_fScale	= scale;
            m_fLifeTime = 0.0f;
            
            switch( m_splatterIndex )
            {
                case 0: m_SrcRectangle = new Rectangle( 0, 0, 49, 64 ); break;
                case 1: m_SrcRectangle = new Rectangle( 0, 0, 49, 64 ); break;
                case 2: m_SrcRectangle = new Rectangle( 0, 0, 49, 64 ); break;
                case 3: m_SrcRectangle = new Rectangle( 0, 0, 64, 38 ); break;
                case 4: m_SrcRectangle = new Rectangle( 0, 0, 47, 64 ); break;
            }
            
            // Texture slots 3 to 7 of Game1.MiscTextures.
            m_myIndex = 3 + m_splatterIndex;
            
            // Width >> 1 halves with integer truncation, so 49 gives 24; the Y shift is a random
            // 50% to 100% of the height, 32 to 64 for a 64-high sprite.
            m_location.X -= m_SrcRectangle.Width >> 1;
            m_location.Y -= m_SrcRectangle.Height * ( 0.5f + (float)Game1.Instance.Rand.NextDouble() * 0.5f );
            
            // Test the bounding rectangle
            m_bValid = Game1.Instance.CurrentGameLevel.Collision.ClipCheckSplatterRectangle(new Rectangle((int) m_location.X, (int) m_location.Y, m_SrcRectangle.Width, m_SrcRectangle.Height));
            // A rejected splatter leaves the counter unchanged, so the next splatter retries the
            // same texture.
            if (m_bValid)
            {
                // Move to next texture
                m_splatterIndex = (m_splatterIndex + 1) % 5;
            }
        }
    }
}
