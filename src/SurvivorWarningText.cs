/*
 * Shows "Protect the survivors !" as a row of separate letters centred on screen: the constructor
 * builds one BaseText per character at six times size and plays the Gong cue. Update staggers each
 * letter into place, shrinking and fading it in, then fades every letter out and ends the text at
 * 5.5 seconds. Draw renders only the letters.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class SurvivorWarningText : BaseText
    {
        protected float m_fTime;
        protected float m_fFadeTime;
        protected bool m_bFadeOut;

        protected List<BaseText> m_Characters;

        public SurvivorWarningText()
        {
            Color = MathUtils.CreateColor(Color.Cyan, 0);

            Location = new Vector2(Game1.ViewportWidth >> 1, Game1.ViewportHeight >> 1);

            Centered = true;

            m_fFadeTime = 0;
            m_bFadeOut = false;

            string sText = "Protect the survivors !";

            m_Characters = new List<BaseText>();

            foreach (char ch in sText)
            {
                BaseText letter = new BaseText();

                letter.Text = ch.ToString();
                letter.Color = Color;
                letter.Location = new Vector2(Game1.ViewportWidth >> 1, Game1.ViewportHeight >> 1);
                letter.Centered = true;
                letter.Scale = new Vector2(6.0f, 6.0f);

                m_Characters.Add(letter);
            }
            
            Game1.Instance.Audio.PlayCue("Gong");
        }

        public override bool Update(float fDeltaTime)
        {
            // When the base reports false the animation is skipped and false is returned as is.
            bool bResult = base.Update(fDeltaTime);

            if (bResult)
            {
                m_fTime += fDeltaTime;

                if (m_fTime < 5.0f)
                {
                    float fInTime = m_fTime;
                    // The row starts 160 pixels left of the screen centre; each step adds half the
                    // current letter's width and half the next one's (each minus 1), measured
                    // unscaled.
                    float fLocation = (Game1.ViewportWidth >> 1) - 160;

                    int idx = 0;

                    foreach (BaseText letter in m_Characters)
                    {
                        if (fInTime >= 0.0f)
                        {
                            // Each letter takes 0.25 s to go from scale 6 to 1; at m_fTime 0.3 the
                            // first is done, the second (0.18) is at scale 2.4, the third (0.06)
                            // at 4.8, and the fourth has not started. The 23rd letter starts at 22
                            // × 0.12 = 2.64 s.
                            float fVal = MathHelper.Clamp(fInTime * 4.0f, 0.0f, 1.0f);

                            letter.Scale = (6.0f - 5.0f * fVal) * Vector2.One;
                            letter.Location = new Vector2(fLocation, Game1.ViewportHeight >> 1);
                            letter.Color = MathUtils.CreateColor(letter.Color, fVal);
                        }
                        
                        fLocation += ((TextureFont.GetTextWidth(letter.Text) - 1) * 0.5f)
                                    + ((TextureFont.GetTextWidth(m_Characters[(idx + 1) % m_Characters.Count].Text) - 1) * 0.5f);
                        fInTime -= 0.12f;

                        idx++;
                    }
                }
                else 
                {
                    // Fades over half a second: alpha 1 at 5.0 s, 0.5 at 5.25 s, 0 from 5.5 s,
                    // when Update returns false.
                    float AlphaVal = MathHelper.Clamp(1.0f - ((m_fTime - 5.0f) / 0.5f), 0.0f, 1.0f);

                    foreach (BaseText letter in m_Characters)
                    {
                        letter.Color = MathUtils.CreateColor(letter.Color, AlphaVal);
                    }

                    bResult = m_fTime < 5.5f;
                }
            }

            return bResult;
        }

        public override void Draw(Vector2 viewLocation)
        {
            foreach (BaseText letter in m_Characters)
            {
                letter.Draw(viewLocation);
            }
        }
    }
}
