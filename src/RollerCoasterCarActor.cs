using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    /// <summary>
    /// One car of the roller coaster. It is owned, updated and drawn by a RollerCoasterSpawner,
    /// never added to the level's actors, and runs along a list of rail points: its two wheels sit
    /// on the rail, the body rides above them, and the passengers stand in the body and move with
    /// it. Position, scale, colour, angle offset and flip all come from the rail.
    /// </summary>
    public class RollerCoasterCarActor : Actor
    {
        #region Constants

        /// <summary>
        /// Length of one car along the rail at scale 1, the width of the car sprite. The spawner
        /// spaces its trains with it.
        /// </summary>
        public static float CarWidth = 154.0f;

        /// <summary>
        /// Half the distance between the two wheels, measured along the rail at scale 1.
        /// </summary>
        protected static float WheelHalfBase = 55.0f;

        /// <summary>
        /// Wheel radius at scale 1, half the 36 px wheel sprite; sets how fast the wheels spin.
        /// </summary>
        protected static float WheelRadius = 18.0f;

        /// <summary>
        /// Height of the body centre above the wheel axles at scale 1. Passengers stand with their
        /// feet at that height, so the body hides them from the waist down.
        /// </summary>
        protected static float BodyLift = 35.0f;

        /// <summary>
        /// Passengers are spread evenly over this length of the body, at scale 1.
        /// </summary>
        protected static float SeatSpan = 100.0f;

        #endregion

        #region members

        protected List<RollerCoasterSpawner.RailPoint> m_Rail;
        protected float m_fRailLength;

        protected float m_fDistance;
        protected float m_fSpeed;
        protected float m_fScale = 1.0f;

        protected float m_fDrawScale;
        protected Color m_Color = Color.White;
        protected Vector2 m_RearWheel;
        protected Vector2 m_FrontWheel;
        protected float m_fWheelRotation;

        protected SpriteDef m_sprCar;
        protected SpriteDef m_sprWheel;

        protected List<Actor> m_Passengers = new List<Actor>();

        #endregion

        #region accessors

        /// <summary>
        /// Pixels per second along the rail. Cars whose speed is never set run at 290, the
        /// spawner's full speed for its own cars.
        /// </summary>
        public float Speed
        {
            get { return m_fSpeed; }
            set { m_fSpeed = value; }
        }

        #endregion

        #region methods

        /// <summary>
        /// fDistance is the car's starting place, in pixels along the rail from its first point.
        /// </summary>
        public RollerCoasterCarActor(RollerCoasterSpawner spawner, bool bFront, float fDistance, List<RollerCoasterSpawner.RailPoint> rail)
            : base()
        {
            // The car follows the rail only; the level's gravity and floor snapping stay off.
            m_bNavigationEnabled = false;

            m_Rail = rail;
            m_fDistance = fDistance;
            m_fSpeed = 290.0f;

            m_fRailLength = 0.0f;
            for (int i = 0; i < m_Rail.Count - 1; i++)
            {
                m_fRailLength += Vector2.Distance(m_Rail[i].position, m_Rail[i + 1].position);
            }

            m_sprWheel = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.RollerCoasterWheel01);
            m_sprCar = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.RollerCoasterCar01);

            FollowRail();
        }

        public override void Update(float fDeltaTime)
        {
            // Past the last point the car starts again at the first, so a rail runs as a loop.
            m_fDistance = (m_fDistance + m_fSpeed * fDeltaTime) % m_fRailLength;
            m_fWheelRotation -= m_fSpeed * fDeltaTime / (WheelRadius * m_fDrawScale);

            FollowRail();

            base.Update(fDeltaTime);
        }

        /// <summary>
        /// Passengers first, then the body over their legs, then the wheels.
        /// </summary>
        public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            foreach (Actor passenger in m_Passengers)
            {
                passenger.Draw(batch, ViewLocation);
            }

            SpriteEffects effects = m_bFlipped ? SpriteEffects.FlipHorizontally : SpriteEffects.None;
            Vector2 body = CarToWorld(new Vector2(0.0f, -BodyLift));
            batch.Draw(m_sprCar.texture, body - ViewLocation, m_sprCar.srcRect, m_Color, m_Rotation, m_sprCar.pivot, m_fDrawScale, effects, 0.0f);

            batch.Draw(m_sprWheel.texture, m_RearWheel - ViewLocation, m_sprWheel.srcRect, m_Color, m_fWheelRotation, m_sprWheel.pivot, m_fDrawScale, SpriteEffects.None, 0.0f);
            batch.Draw(m_sprWheel.texture, m_FrontWheel - ViewLocation, m_sprWheel.srcRect, m_Color, m_fWheelRotation, m_sprWheel.pivot, m_fDrawScale, SpriteEffects.None, 0.0f);
        }

        #endregion

        #region passengers

        public void AddPassenger(Actor passenger)
        {
            m_Passengers.Add(passenger);
            PlacePassengers();
        }

        public bool HasPassenger(Actor passenger)
        {
            return m_Passengers.Contains(passenger);
        }

        /// <summary>
        /// The actor keeps the place, angle, colour and scale it had in the car; the spawner sets
        /// what it needs when it hands it to the level.
        /// </summary>
        public void RemovePassenger(Actor passenger)
        {
            m_Passengers.Remove(passenger);
        }

        #endregion

        #region appearance

        /// <summary>
        /// Colours the car and its passengers. The rail sets it again on every update.
        /// </summary>
        public void SetColor(Color color)
        {
            m_Color = color;
            foreach (Actor passenger in m_Passengers)
            {
                passenger.SetPartsColor(color);
            }
        }

        /// <summary>
        /// Scales the car on top of the rail's scale. With a neighbour, the car is moved to one
        /// scaled car width ahead of it, so a train scaled from its last car to its first stays
        /// coupled; scale 1 gives back the spacing the spawner builds its trains with.
        /// </summary>
        public void ScaleCar(float fScale, RollerCoasterCarActor front)
        {
            m_fScale = fScale;
            if (front != null)
            {
                m_fDistance = (front.m_fDistance + CarWidth * fScale) % m_fRailLength;
            }

            FollowRail();
        }

        #endregion

        #region private functions

        /// <summary>
        /// Places the car at its distance: takes scale, colour, angle offset and flip from the
        /// rail points around it, puts the wheels on the rail and the passengers in the body.
        /// </summary>
        private void FollowRail()
        {
            float t;
            int i = FindSegment(m_fDistance, out t);
            RollerCoasterSpawner.RailPoint p1 = m_Rail[i];
            RollerCoasterSpawner.RailPoint p2 = m_Rail[i + 1];

            m_fDrawScale = MathHelper.Lerp(p1.scale, p2.scale, t) * m_fScale;
            m_bFlipped = p1.bFlipped;
            SetColor(Color.Lerp(p1.color, p2.color, t));

            m_RearWheel = RailPosition(m_fDistance - WheelHalfBase * m_fDrawScale);
            m_FrontWheel = RailPosition(m_fDistance + WheelHalfBase * m_fDrawScale);
            Location = (m_RearWheel + m_FrontWheel) * 0.5f;

            // The car art faces left, the way most of each rail runs, so a car heading left has
            // angle 0. Flipped stretches use an offset of PI to stay upright.
            Vector2 dir = m_FrontWheel - m_RearWheel;
            Rotation = (float)Math.Atan2(-dir.Y, -dir.X) + MathHelper.Lerp(p1.offsetAngle, p2.offsetAngle, t);

            PlacePassengers();
        }

        /// <summary>
        /// Stands the passengers side by side in the body, facing the way the car faces, turned
        /// and scaled with it.
        /// </summary>
        private void PlacePassengers()
        {
            for (int i = 0; i < m_Passengers.Count; i++)
            {
                Actor passenger = m_Passengers[i];
                float x = -SeatSpan * 0.5f + SeatSpan * (i + 0.5f) / m_Passengers.Count;

                passenger.Location = CarToWorld(new Vector2(m_bFlipped ? -x : x, -BodyLift));
                passenger.Rotation = m_Rotation;
                passenger.Flipped = m_bFlipped;
                foreach (ActorPart part in passenger.ActorParts)
                {
                    part.ChangeScaleRecursive(Vector2.One * m_fDrawScale);
                }
            }
        }

        /// <summary>
        /// Turns an offset in the car's own frame, at scale 1, into a world position.
        /// </summary>
        private Vector2 CarToWorld(Vector2 offset)
        {
            return m_Location + Vector2.Transform(offset * m_fDrawScale, Matrix.CreateRotationZ(m_Rotation));
        }

        /// <summary>
        /// Index of the rail point that starts the segment holding fDistance, and in t how far
        /// along that segment it lies (0 to 1). Distances off either end are held at that end.
        /// </summary>
        private int FindSegment(float fDistance, out float t)
        {
            float fStart = 0.0f;
            for (int i = 0; i < m_Rail.Count - 2; i++)
            {
                float fLength = Vector2.Distance(m_Rail[i].position, m_Rail[i + 1].position);
                if (fDistance <= fStart + fLength)
                {
                    t = MathHelper.Clamp((fDistance - fStart) / fLength, 0.0f, 1.0f);
                    return i;
                }
                fStart += fLength;
            }

            int last = m_Rail.Count - 2;
            t = MathHelper.Clamp((fDistance - fStart) / Vector2.Distance(m_Rail[last].position, m_Rail[last + 1].position), 0.0f, 1.0f);
            return last;
        }

        private Vector2 RailPosition(float fDistance)
        {
            float t;
            int i = FindSegment(fDistance, out t);
            return Vector2.Lerp(m_Rail[i].position, m_Rail[i + 1].position, t);
        }

        #endregion
    }
}
