/*
 * A cluster of balloons whose cords meet at one anchor point that follows an actor part. In the
 * hang state the anchor glides from where it started to the part over three seconds. In the
 * grabbed state it sticks to the part, and in the up state it rises with a side-to-side sway. Each
 * balloon keeps its own offset from the anchor, and that offset wobbles every update. Draw renders
 * cords and balloons relative to the view. SetState resets the timers and records the glide's
 * start point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace ZombieP
{
    public class BalloonsGroup
    {
        /// <summary>
        /// Static, so every group shares this sprite cursor. Each constructor re-randomizes it, and
        /// AddBalloon advances it, so consecutive balloons cycle through the five sprites.
        /// </summary>
        private static int m_sprIndex;

        /// <summary>
        /// location is an offset from the group's anchor, not a world position. sinOffset is a
        /// wobble angle whose sign sets which way it turns.
        /// </summary>
        public class TBalloon
        {
            public Vector2 location;
            public float rotation, sinOffset;
            public SpriteDef spr;

        }
        /// <summary>
        /// Update switches on these values. State exposes the current one as a plain int.
        /// </summary>
        const int BALLOON_STATE_HANG = 0;
        const int BALLOON_STATE_GRABBED = 1;
        const int BALLOON_STATE_UP = 2;
        
        protected int m_iState;
        public int State { get { return m_iState; } }

        /// <summary>
        /// The anchor position captured on entering the hang state; it is the start point of the
        /// glide toward the part.
        /// </summary>
        protected Vector2 m_OriginalLocation;
        protected Vector2 m_Location;
        public Vector2 Location { get { return m_Location; } set { m_Location = value; } }

        protected SpriteDef m_sprCord1;
        protected SpriteDef m_sprCord2;
        protected float m_fCordSinOffset;

        protected float m_TimeToGrabBalloons;
        protected float m_fUpSinOffset;

        protected ActorPart m_Part;
        protected Vector2 m_LocalOffset;

        protected List<TBalloon> m_Balloons;
        protected List<SpriteDef> m_Sprites;

        /// <summary>
        /// The anchor takes its X from the part's transform of offset, but its Y is replaced by
        /// fInitialY. This has to happen before SetState(HANG) copies m_Location into
        /// m_OriginalLocation.
        /// </summary>
        public BalloonsGroup(int ballonCount, ActorPart part, Vector2 offset, float fInitialY)
        {
            m_Sprites = new List<SpriteDef>();
            //Get all the different sprites for the group
            m_Sprites.Add(Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Balloon01));
            m_Sprites.Add(Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Balloon02));
            m_Sprites.Add(Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Balloon03));
            m_Sprites.Add(Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Balloon04));
            m_Sprites.Add(Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Balloon05));

            m_sprIndex = Game1.Instance.Rand.Next(m_Sprites.Count);

            m_sprCord1 = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.BalloonCord01);
            m_sprCord2 = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.BalloonCord02);

            m_Part = part;
            m_LocalOffset = offset;
            m_Location = m_Part.LocalToWorld(m_LocalOffset);
            m_Location.Y = fInitialY;

            m_Balloons = new List<TBalloon>();
            for (int i = 0; i < ballonCount; ++i)
            {
                AddBalloon();
            }

            SetState(BALLOON_STATE_HANG);
        }

        /// <summary>
        /// The slot is chosen by how many balloons already exist. Slots 0 to 8 get fixed offsets
        /// stacked 96 or more pixels above the anchor. A tenth or later balloon matches no case and
        /// keeps a zero offset and rotation, so it sits on the anchor.
        /// </summary>
        public void AddBalloon()
        {
            TBalloon balloon = new TBalloon();

            const float BALLOON_GROUP_OFFSET = -96;

            balloon.spr = m_Sprites[m_sprIndex];
            m_sprIndex = (m_sprIndex + 1) % m_Sprites.Count;

            switch(m_Balloons.Count)
            {
                case 0:
                    balloon.rotation = 0;
                    balloon.location = new Vector2(0, BALLOON_GROUP_OFFSET);
                    break;

                case 1:
                    balloon.rotation = -0.1f;
                    balloon.location = new Vector2(-30, BALLOON_GROUP_OFFSET - 40);
                    break;

                case 2:
                    balloon.rotation = 0.1f;
                    balloon.location = new Vector2(25, BALLOON_GROUP_OFFSET - 45);
                    break;

                case 3:
                    balloon.rotation = 0;
                    balloon.location = new Vector2(0, BALLOON_GROUP_OFFSET - 80);
                    break;

                case 4:
                    balloon.rotation = -0.3f;
                    balloon.location = new Vector2(-25, BALLOON_GROUP_OFFSET - 120);
                    break;

                case 5:
                    balloon.rotation = 0.3f;
                    balloon.location = new Vector2(25, BALLOON_GROUP_OFFSET - 120);
                    break;

                case 6:
                    balloon.rotation = 0;
                    balloon.location = new Vector2(0, BALLOON_GROUP_OFFSET - 160);
                    break;

                case 7:
                    balloon.rotation = -0.15f;
                    balloon.location = new Vector2(-60, BALLOON_GROUP_OFFSET - 50);
                    break;

                case 8:
                    balloon.rotation = 0.15f;
                    balloon.location = new Vector2(60, BALLOON_GROUP_OFFSET - 30);
                    break;
            }

            // A random start angle in [-2.5, 2.5). Its sign decides the direction the wobble turns
            // in Update.
            balloon.sinOffset = (float)Game1.Instance.Rand.NextDouble() * 5.0f - 2.5f;

            m_Balloons.Add(balloon);
        }

        public void Update(float fDeltaTime)
        {
            const float fFlatMovement = 200;
            const float fUpMovement = 100;
            const float fGrabTime = 3;
            const float fSinMultiplier = 5;

            m_fCordSinOffset += fDeltaTime * fSinMultiplier;

            //Update balloon sin values
            foreach (TBalloon balloon in m_Balloons)
            {
                // The angle's magnitude grows at 5 radians per second in the direction of its
                // sign. The step (cos, 0.5·sin) is added once per frame without fDeltaTime, so
                // each balloon's offset traces a flattened loop.
                if (balloon.sinOffset < 0)
                    balloon.sinOffset -= fDeltaTime * fSinMultiplier;
                else
                    balloon.sinOffset += fDeltaTime * fSinMultiplier;

                balloon.location = balloon.location + new Vector2((float)Math.Cos(balloon.sinOffset), (float)Math.Sin(balloon.sinOffset)* 0.5f);
            }

            switch (m_iState)
            {
                case BALLOON_STATE_HANG:
                    {
                        m_TimeToGrabBalloons += fDeltaTime;
                        Vector2 grabLocation = m_Part.LocalToWorld(m_LocalOffset);
                        // progress is elapsed time over 3 seconds. At 1.5 s it is 0.5, halfway
                        // between the start point and the part's current world position, which may
                        // itself be moving. Once progress reaches 1 the anchor locks to the part.
                        float progress = m_TimeToGrabBalloons / fGrabTime;
                        m_Location = Vector2.Lerp(m_OriginalLocation, grabLocation, Math.Min(progress, 1));
                        if (progress >= 1.0f)
                        {
                            SetState(BALLOON_STATE_GRABBED);
                        }
                    }
                    break;

                case BALLOON_STATE_GRABBED:
                    {
                        m_Location = m_Part.LocalToWorld(m_LocalOffset);
                    }
                  break;

                case BALLOON_STATE_UP:
                    {
                        m_fUpSinOffset += fDeltaTime * fSinMultiplier;
                        // Rises at a constant 100 pixels per second. The horizontal speed swings
                        // between -200 and +200 pixels per second as the sine of a phase that
                        // grows 5 radians per second.
                        m_Location += new Vector2((float)Math.Sin(m_fUpSinOffset) * fFlatMovement, -fUpMovement) * fDeltaTime;
                    }
                  break;
            }
        }

        public void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            // Drawn from the last-added balloon to the first, so balloon 0, the lowest, ends up on
            // top. Each pass draws a cord from the balloon to the anchor and a 128-pixel tail
            // hanging below the anchor. The tail swings ±0.25 radians and is drawn again at the
            // same spot for each balloon.
            for (int i = m_Balloons.Count - 1; i >= 0; --i)
            {
                TBalloon balloon = m_Balloons[i];
                Vector2 drawLocation = m_Location + balloon.location - ViewLocation;
                Vector2 cordLocation = m_Location - ViewLocation;

                Game1.Instance.DrawSpriteLine(drawLocation, cordLocation, m_sprCord1, 3, Color.White, batch);
                Vector2 finalCord = Vector2.TransformNormal(new Vector2(0, 1), Matrix.CreateRotationZ((float)Math.Sin(m_fCordSinOffset) * 0.25f));
                Game1.Instance.DrawSpriteLine(cordLocation, cordLocation + finalCord * 128, m_sprCord2, 3, Color.White, batch);

                batch.Draw(balloon.spr.texture, drawLocation, balloon.spr.srcRect, MathUtils.CreateColor(Color.White, 0.9f), balloon.rotation, balloon.spr.pivot, 1, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Entering any state restarts the grab timer and the upward sway phase. Only the hang
        /// state records the current anchor as the glide start.
        /// </summary>
        public void SetState(int state)
        {
            m_iState = state;
            m_TimeToGrabBalloons = 0;
            m_fUpSinOffset = 0;

            if (m_iState == BALLOON_STATE_HANG)
            {
                m_OriginalLocation = m_Location;
            }
        }
    }
}
