using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    /// <summary>
    /// Queues coloured lines in the pixels of the current render target and draws them all in one
    /// go. Render empties the queue, so each frame shows only the lines added during that frame.
    /// </summary>
    public class LineDrawer2D
    {
        protected List<VertexPositionColor> m_Vertices;
        protected BasicEffect m_Effect;

        public LineDrawer2D()
        {
            m_Vertices = new List<VertexPositionColor>();
        }

        public void AddLine(Vector2 from, Vector2 to, Color color)
        {
            m_Vertices.Add(new VertexPositionColor(new Vector3(from, 0.0f), color));
            m_Vertices.Add(new VertexPositionColor(new Vector3(to, 0.0f), color));
        }

        public void Render()
        {
            if (m_Vertices.Count > 0)
            {
                GraphicsDevice device = Game1.Instance.GraphicsDevice;

                if (m_Effect == null)
                {
                    m_Effect = new BasicEffect(device);
                    m_Effect.VertexColorEnabled = true;
                }

                // One unit is one pixel of the render target, with (0, 0) at its top left corner.
                Viewport viewport = device.Viewport;
                m_Effect.Projection = Matrix.CreateOrthographicOffCenter(0, viewport.Width, viewport.Height, 0, 0, 1);

                device.BlendState = BlendState.NonPremultiplied;
                device.DepthStencilState = DepthStencilState.None;
                device.RasterizerState = RasterizerState.CullNone;

                m_Effect.CurrentTechnique.Passes[0].Apply();
                device.DrawUserPrimitives(PrimitiveType.LineList, m_Vertices.ToArray(), 0, m_Vertices.Count / 2);

                m_Vertices.Clear();
            }
        }
    }
}
