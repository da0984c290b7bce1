/*
 * Keeps a list of ejected bullet cases and simulates them as simple particles. AddBulletCase
 * appends a case with a random starting angle. Update, once per frame, moves each case, pulls it
 * down with gravity scaled by its mass, spins it, and removes any case whose position has left the
 * level rectangle. Draw renders every remaining case relative to the view, rotated about its
 * sprite pivot.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class BulletCaseMgr
    {
        //*************************************
        public class TBulletCase
        {
            public Vector2 location;
            public Vector2 velocity;
            public Color color;
            public float scale;
            public float rotation;
            public float rotationSpeed;
            /// <summary>
            /// Multiplies the 550 units per second squared downward acceleration; a mass of 0
            /// leaves the case flying in a straight line.
            /// </summary>
            public float mass;
            public SpriteDef sprDef;
        }
        
        //*************************************
        protected List<TBulletCase> m_BulletCases;
        
        //*************************************
        public
        BulletCaseMgr()
        {
            m_BulletCases = new List<TBulletCase>();
        }
        
        //*************************************
        public
        void
        AddBulletCase(SpriteDef sprDef, Vector2 location, Vector2 velocity, float rotationSpeed, float scale, Color color, float mass)
        {
            // Create and init the bullet
            TBulletCase NewCase = new TBulletCase();
            NewCase.location         = location;
            NewCase.velocity         = velocity;
            NewCase.scale            = scale;
            NewCase.mass             = mass;
            NewCase.color            = color;
            // Random angle in radians in [0, 2π).
            NewCase.rotation         = (float) Game1.Instance.Rand.NextDouble() * (MathHelper.Pi * 2);
            NewCase.rotationSpeed    = rotationSpeed;
            NewCase.sprDef           = sprDef;
            
            // Add it to the list
            m_BulletCases.Add(NewCase);
        }
        
        //*************************************
        public 
        void
        Update(float fDeltaTime)
        {
            // Advanced only when a case is kept: RemoveAt shifts the next case into this index, so
            // incrementing there would skip it.
            int UpdateTop = 0;
            Rectangle levelRectangle = new Rectangle(0, 0, (int) Game1.Instance.CurrentGameLevel.LevelSize.X, (int) Game1.Instance.CurrentGameLevel.LevelSize.Y);

            // Loop throught the bullet cases
            while (UpdateTop < m_BulletCases.Count)
            {
                TBulletCase currentCase = m_BulletCases[UpdateTop];
                
                // The test uses the position from before this frame's move, so a case that leaves
                // is removed on the next Update. Coordinates are truncated to int, so -0.5 becomes
                // 0 and still counts as inside. Position moves with the velocity from before
                // gravity is added.
                if (levelRectangle.Contains((int) currentCase.location.X, (int) currentCase.location.Y))
                {
                    // Update the case position
                    currentCase.location += currentCase.velocity * fDeltaTime;

                    // Apply gravity
                    currentCase.velocity += new Vector2(0.0f, 550.0f * currentCase.mass * fDeltaTime);

                    // Update the rotation
                    currentCase.rotation += currentCase.rotationSpeed * fDeltaTime;
                
                    UpdateTop++;
                }
                else
                {
                    // Remove the case
                    m_BulletCases.RemoveAt(UpdateTop);
                }
            }
        }
        
        //*************************************
        public 
        void 
        Draw(SpriteBatch batch, Vector2 viewLocation)
        {
            Vector2 DrawLocation;
            foreach (TBulletCase currentCase in m_BulletCases)
            {
                DrawLocation = currentCase.location - viewLocation;
                batch.Draw(currentCase.sprDef.texture, DrawLocation, currentCase.sprDef.srcRect, currentCase.color, currentCase.rotation, currentCase.sprDef.pivot, currentCase.scale, SpriteEffects.None, 0);
            }
        }
    }
}
