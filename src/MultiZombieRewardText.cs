/*
 * A three-line multi-kill banner: the kill count, a tier caption and the reward. Its caption,
 * scale and colour come from the kill count in the constructor. Update moves it up and fades it
 * exactly like the single money label. Draw writes the three lines itself with TextureFont instead
 * of calling base.Draw.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace ZombieP
{
    public class MultiZombieRewardText : BaseText
    {
        protected string m_Line1;
        protected string m_Line2;
        protected string m_RewardText;
        protected float m_fSpeed;
        protected float m_fAlpha;
        protected Vector2 m_initialLocation;
        protected Vector2 m_worldLocation;

        public MultiZombieRewardText( int zombieCount, int reward, Vector2 location )
        {
            // Fills the inherited scale and colour fields directly through out parameters,
            // together with the caption line.
            GetDataFromZombieCount(zombieCount, out m_Line2, out m_Scale, out m_Color);
            m_Line1 = "X" + zombieCount.ToString() + " zombies";
            m_RewardText = reward.ToString() + " P";
            m_initialLocation = location;
            m_worldLocation = location;
            m_fSpeed = 100;
            m_fAlpha = 1;
        }

        // 
        // Operations
        //
        public override bool Update(float fDeltaTime)
        {
            bool bOk = base.Update(fDeltaTime);
            if (bOk)
            {
                // Rise slows by the fraction dt each update, and alpha falls 0.4 per second, so
                // the banner ends after about 2.5 s.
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

            // Lines stack downward from the screen position. The first line is drawn at 0.8 of the
            // scale. At scale 1.4, line two sits 40.32 below it and line three a further 44.8
            // below that.
            float fLine1Y = m_Location.Y;
            float fLine2Y = fLine1Y + 36f * m_Scale.Y * 0.8f;
            float fLine3Y = fLine2Y + 32f * m_Scale.Y;

            TextureFont.WriteTextCentered((int)Location.X, (int)fLine1Y, m_Line1, m_Color, m_Scale * 0.8f);
            TextureFont.WriteTextCentered((int)Location.X, (int)fLine2Y, m_Line2, m_Color, m_Scale );
            TextureFont.WriteTextCentered((int)Location.X, (int)fLine3Y, m_RewardText, m_Color, m_Scale);
        }

        //
        // Helpers
        //
        private void GetDataFromZombieCount(int zombieCount, out string text, out Vector2 scale, out Color color)
        {
            // Tiers by count: up to 4, 5 to 7, 8 to 10, 11 to 13, and 14 or more. For example, 9
            // kills gives caption 03, scale 1.4 and orange.
            if (zombieCount <= 4)
            {
                text = TextDict.TXT_ZombieMultikillText01;
                scale = Vector2.One;
                color = Color.Fuchsia;
            }
            else if (zombieCount <= 7)
            {
                text = TextDict.TXT_ZombieMultikillText02;
                scale = Vector2.One * 1.2f;
                color = Color.Fuchsia;
            }
            else if (zombieCount <= 10)
            {
                text = TextDict.TXT_ZombieMultikillText03;
                scale = Vector2.One * 1.4f;
                color = Color.Orange;
            }
            else if (zombieCount <= 13)
            {
                text = TextDict.TXT_ZombieMultikillText04;
                scale = Vector2.One * 1.6f;
                color = Color.OrangeRed;
            }
            else
            {
                text = TextDict.TXT_ZombieMultikillText05;
                scale = Vector2.One * 2.0f;
                color = Color.Red;
            }
        }
    }
}
