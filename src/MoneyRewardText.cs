/*
 * A floating money reward label showing the amount followed by " P". It drifts upward in world
 * space with decaying speed and fades out. Draw converts the world position to screen space before
 * the base text drawing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class MoneyRewardText : BaseText
    {
        protected float m_fSpeed;
        protected float m_fAlpha;
        protected Vector2 m_worldLocation;

        public MoneyRewardText(int amount, Vector2 location)
        {
            Text = amount.ToString() + " P";
            m_worldLocation = location;
            Centered = true;
            m_fSpeed = 100;
            m_fAlpha = 1;
            Color = MathUtils.CreateColor(Color.Fuchsia, m_fAlpha);
        } 

        //
        // Operations
        //
        public override bool Update(float fDeltaTime)
        {
            bool bOk = base.Update(fDeltaTime);
            if (bOk)
            {
                // Speed loses its own fraction dt each update, so at 60 updates a second it falls
                // from 100 to about 36 after one second. Alpha drops 0.4 per second, which ends
                // the text after about 2.5 s unless base.Update ends it first.
                m_worldLocation -= new Vector2(0, m_fSpeed * fDeltaTime);
                m_fSpeed -= m_fSpeed * fDeltaTime;

                m_fAlpha -= fDeltaTime * 0.4f;
                this.Color = MathUtils.CreateColor(Color, m_fAlpha);
                bOk = m_fAlpha > 0;
            }
            return bOk;
        }

        public override void Draw(Vector2 viewLocation)
        {
            Location = m_worldLocation - viewLocation;
            base.Draw(viewLocation);
        }
    }
}
