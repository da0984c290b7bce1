/*
 * Keeps a list of named lights, each a sprite at a world position whose opacity pulses as the
 * absolute cosine of a phase. Callers register a light to get an index id, can look ids up by
 * name, and set a frequency with EnableLight. Update advances each phase by its frequency, and
 * Draw skips lights whose frequency is zero. Ids are list indexes and stay stable because entries
 * are only appended.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;


namespace ZombieP
{
    // A class that represents a vertical panel of lights, that all operate on the same rate and wave pattern.
    public class PanelLightsActor : Actor
    {

        public PanelLightsActor()
        {
            m_LightData = new List<TLightData>();
        }


        public override void Update(float fDeltaTime)
        {
            // TLightData is a class, so changing fields through the foreach variable updates the
            // stored entry.
            foreach (TLightData light in m_LightData)
            {
                if (light.fFrequency > 0)
                {
                    light.fSinOffset += fDeltaTime * light.fFrequency;
                }
                else
                {
                    // A zero or negative frequency pins the phase at 0. Draw skips only an exact
                    // zero, so a negative frequency shows the light at full opacity.
                    light.fSinOffset = 0;
                }
            }
        }

        public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            foreach (TLightData light in m_LightData)
            {
                if (light.fFrequency != 0)
                {
                    Vector2 v2Pos = light.position - ViewLocation;
                    // The absolute cosine peaks twice per 2π of phase, so at frequency π a light
                    // reaches full opacity once per second. Subtracting ViewLocation turns the
                    // world position into a screen position.
                    batch.Draw(light.spriteDef.texture, v2Pos, light.spriteDef.srcRect, MathUtils.CreateColor(Color.White, (float)Math.Abs(Math.Cos(light.fSinOffset))));
                }
            }
        }

        public int RegisterLight(Vector2 position, SpriteDef spr, string name)
        {
            TLightData newData = new TLightData();
            newData.fFrequency = 0;
            newData.fSinOffset = 0;
            newData.position = position;
            newData.spriteDef = spr;
            newData.name = name;

            m_LightData.Add(newData);
            // The returned index is the id for EnableLight and GetLightFreq. A new light starts at
            // frequency 0, so it is not drawn.
            return (m_LightData.Count - 1);
        }

        public int FindLight(string name)
        {
            for (int i = 0; i < m_LightData.Count; i++)
            {
                // The first match wins for duplicate names. The -1 result would throw if passed on
                // as a List index.
                if (m_LightData[i].name == name)
                    return i;
            }

            return -1;
        }


        public void  EnableLight(int id, float freq)
        {
            // Setting 0 hides the light, and the next Update resets its phase.
            m_LightData[id].fFrequency = freq;
        }


        public float GetLightFreq(int id)
        {
            return m_LightData[id].fFrequency;
        }

        public class TLightData
        {
            public Vector2 position;
            public SpriteDef spriteDef;
            public float fSinOffset;
            public float fFrequency;
            public string name;
        }

        protected List<TLightData> m_LightData;
    }
}
