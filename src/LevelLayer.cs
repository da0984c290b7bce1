/*
 * Describes and draws one image layer of a level. LevelLayerDesc holds the asset name, whether the
 * image is stretched over the screen, and its world offset. LevelLayer loads the texture when it
 * is built. Each Draw either stretches the texture over the viewport or draws only the part that
 * overlaps the view, at 1:1 scale.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class LevelLayerDesc
    {
        public string Asset;
        public bool MapToViewport;
        public Vector2 Offset;

        public LevelLayerDesc(string _asset, bool _mapToViewport, Vector2 _offset)
        {
            Asset = _asset;
            MapToViewport = _mapToViewport;
            Offset = _offset;
        }
    }

    public class LevelLayer
    {
        protected LevelLayerDesc m_Desc;
        protected Texture2D m_Texture;

        public LevelLayer(LevelLayerDesc desc)
        {
            m_Desc = desc;
            m_Texture = Game1.Instance.Content.Load<Texture2D>(desc.Asset);
        }

        public void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            if (m_Desc.MapToViewport)
            {
                batch.Draw(m_Texture, new Rectangle(0, 0, Game1.ViewportWidth, Game1.ViewportHeight),
                           new Rectangle(0, 0, m_Texture.Width, m_Texture.Height), Color.White);
            }
            else
            {
                // For offset (1280, 0), a 1280-wide texture, the view at X 1000 and a 1280-wide
                // viewport, the overlap runs from world X 1280 to 2280. The source rect starts at
                // texture X 0 and is 1000 wide. It lands on screen at X 280. Source and
                // destination are the same size, so nothing is scaled.
                Rectangle thisRectangle = new Rectangle((int)m_Desc.Offset.X, (int)m_Desc.Offset.Y, m_Texture.Width, m_Texture.Height);
                Rectangle viewRectangle = new Rectangle((int)ViewLocation.X, (int)ViewLocation.Y, Game1.ViewportWidth, Game1.ViewportHeight);

                if (viewRectangle.Intersects(thisRectangle))
                {
                    int startX = Math.Max(viewRectangle.X, thisRectangle.X);
                    int startY = Math.Max(viewRectangle.Y, thisRectangle.Y);

                    int maxX = Math.Min(viewRectangle.X + viewRectangle.Width, thisRectangle.X + thisRectangle.Width);
                    int maxY = Math.Min(viewRectangle.Y + viewRectangle.Height, thisRectangle.Y + thisRectangle.Height);

                    Rectangle intersectionRectangle = new Rectangle(startX - (int)m_Desc.Offset.X, startY - (int)m_Desc.Offset.Y, maxX - startX, maxY - startY);

                    Rectangle finalRectangle = new Rectangle(Math.Max(thisRectangle.X - viewRectangle.X, 0),
                                                            Math.Max(thisRectangle.Y - viewRectangle.Y, 0),
                                                            intersectionRectangle.Width, intersectionRectangle.Height);

                    batch.Draw(m_Texture, finalRectangle, intersectionRectangle, Color.White);
                }

            }
        }
    }
}
