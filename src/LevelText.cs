using Microsoft.Xna.Framework;

namespace ZombieP
{
    /// <summary>
    /// Title shown in the centre of the screen (the level's name, "Level Completed", "The End"). It
    /// fades in, stays, fades out and reports itself finished after 4 seconds. Only the alpha of the
    /// colour fades, so a colour set by the caller is kept.
    /// </summary>
    public class LevelText : BaseText
    {
        protected float m_fTime;

        public LevelText(string text)
        {
            Text = text;
            Location = new Vector2(Game1.ViewportWidth >> 1, Game1.ViewportHeight >> 1);
            Centered = true;
            Scale = new Vector2(2.0f, 2.0f);
            m_fTime = 0.0f;
        }

        public override bool Update(float fDeltaTime)
        {
            bool bResult = base.Update(fDeltaTime);

            if (bResult)
            {
                m_fTime += fDeltaTime;

                // Half a second to fade in, three seconds shown, half a second to fade out.
                float fAlpha = MathHelper.Clamp(MathHelper.Min(m_fTime, 4.0f - m_fTime) * 2.0f, 0.0f, 1.0f);
                Color = MathUtils.CreateColor(Color, fAlpha);

                bResult = m_fTime < 4.0f;
            }

            return bResult;
        }
    }
}
