/*
 * Shows a cyan text that rises from a world point, slows down and fades out until its alpha
 * reaches zero. Update moves it in world space and Draw converts that to a screen position every
 * frame.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;

namespace ZombieP
{
    public class AmmoRewardText : BaseText
    {
        protected float m_fSpeed;
        protected float m_fAlpha;

        protected Vector2 m_worldLocation;

        public AmmoRewardText(string ammoText, Vector2 location)
            : base()
        {
            Text = ammoText;   
            m_worldLocation = location;

            Centered = true;
            m_fSpeed = 100;
            m_fAlpha = 1;

            Color = MathUtils.CreateColor(Color.Cyan, m_fAlpha);
            Scale = new Vector2(0.75f, 0.75f);
        }

        /// <summary>
        /// Only runs while the base update still reports the text alive. Alpha drops 0.4 per second
        /// from 1, so the text lasts about 2.5 seconds.
        /// </summary>
        public override bool Update(float fDeltaTime)
        {
            bool result = base.Update(fDeltaTime);

            if(result)
            {
                m_worldLocation -= new Vector2(0, m_fSpeed * fDeltaTime);
                // The speed loses a fraction equal to fDeltaTime each frame, so the rise keeps
                // slowing. At 60 fps the speed goes 100 → about 98.3 → about 96.7.
                m_fSpeed -= m_fSpeed * fDeltaTime;

                m_fAlpha -= 0.4f * fDeltaTime;
                Color = MathUtils.CreateColor(Color, m_fAlpha);

                result = m_fAlpha > 0;
            }

            return result;
        }

        public override void Draw(Vector2 viewLocation)
        {
            Location = m_worldLocation - viewLocation;
            // X is clamped at 0 so the text is never placed left of the screen edge. Y is left
            // unclamped.
            Location = new Vector2(Math.Max(Location.X, 0), Location.Y);

            base.Draw(viewLocation);
        }
    }
}
