/*
 * Shows a fixed warning line as one BaseText per character, each centered on its own position, and
 * plays a gong cue when built. Update adds elapsed time to m_fTime: for the first 5 seconds the
 * characters grow into a row left to right in a staggered wave, then all fade over 0.5 seconds,
 * and Update returns false from 5.5 seconds on. Draw draws only the character list, never the
 * inherited Text.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ZombieP {
    public class ZombieWarningText: BaseText {
        protected float m_fTime = 0f;
        protected float m_fFadeTime = 0f;
        protected bool m_bFadeOut = false;

        protected List<BaseText> m_Characters = null;

        public ZombieWarningText() {
            // Alpha starts at zero, so nothing shows until Update brings a character in.
            Color = new Color(0xe8, 0x20, 0x20, 0);
            Location = new Vector2(Game1.ViewportWidth >> 1, Game1.ViewportHeight >> 1);
            Centered = true;

            m_fFadeTime = 0f;
            m_bFadeOut = false;
            string sWarningText = @"Zombies are here...";
            m_Characters = new List<BaseText>();
            foreach (char c in sWarningText) {
                BaseText basicText = new BaseText() {
                    Text = c.ToString(),
                    Color = new Color(0xe8, 0x20, 0x20, 0),
                    Location = new Vector2(Game1.ViewportWidth >> 1, Game1.ViewportHeight >> 1),
                    Centered = true,
                    Scale = new Vector2(6f, 6f)
                };

                m_Characters.Add(basicText);
            }

            Game1.Instance.Audio.PlayCue("Gong");
        }

        public override bool Update(float fDeltaTime) {
            bool bUpdated = base.Update(fDeltaTime);
            if (bUpdated) {
                m_fTime += fDeltaTime;

                if (m_fTime < 5f) {
                    float fWaveOffsetX = m_fTime;
                    // The row starts 160 pixels left of the screen center.
                    float fCurLocX = (Game1.ViewportWidth >> 1) - 160f;
                    for (int i = 0; i < m_Characters.Count; ++i) {
                        // Each character starts 0.12 seconds after the previous one. At m_fTime
                        // 0.3, character 0 has ratio 1 (scale 1), character 1 has offset 0.18 and
                        // ratio 0.72 (scale 2.44), and character 3 has a negative offset and is
                        // left unchanged.
                        if (fWaveOffsetX >= 0) {
                            // Multiplying by 4 makes each character go from scale 6 to 1 in 0.25
                            // seconds.
                            float fRatio = MathHelper.Clamp(fWaveOffsetX * 4f, 0f, 1f);
                            m_Characters[i].Scale = (6f - 5f * fRatio) * Vector2.One;
                            m_Characters[i].Location = new Vector2(fCurLocX, (Game1.ViewportHeight >> 1));
                            m_Characters[i].Color = MathUtils.CreateColor(m_Characters[i].Color, fRatio);
                        }
                        // Steps by half this glyph's width plus half the next one's, so centered
                        // glyphs sit side by side; the modulo sends the last character to the
                        // first one's width, which is never used.
                        fCurLocX += (TextureFont.GetTextWidth(m_Characters[i].Text) - 1) * 0.5f + (TextureFont.GetTextWidth(m_Characters[(i + 1) % m_Characters.Count].Text) - 1) * 0.5f;

                        fWaveOffsetX -= 0.12f;
                    }
                } else {
                    // The alpha factor falls from 1 at 5 seconds to 0 at 5.5 seconds, for example
                    // 0.5 at 5.25.
                    float fAlphaRatio = MathHelper.Clamp(1f - (m_fTime - 5f) / 0.5f, 0f, 1f);
                    for (int i = 0; i < m_Characters.Count; ++i) {
                        m_Characters[i].Color = MathUtils.CreateColor(m_Characters[i].Color, fAlphaRatio);
                    }

                    bUpdated = m_fTime < 5.5f;
                }
            }

            return bUpdated;
        }

        public override void Draw(Vector2 viewLocation) {
            foreach (BaseText basicText in m_Characters) {
                basicText.Draw(viewLocation);
            }
        }
    }
}
