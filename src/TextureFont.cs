using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace ZombieP
{
    /// <summary>
    /// Renders text using a texture as a font.
    /// Letters need to be placed closely together
    /// to avoid border artifacts around the letters.
    /// </summary>
    public class TextureFont : IDisposable
    {
        #region Help Classes
        // Instead of drawing the string right away, we can collect all
        // strings during the frame in a list and draw them all at once.
        // This method is a bit more efficient because SpriteBatch puts
        // the calls to Draw in a queue and sorts by image to be rendered.
        // So the sorting overhead can be eliminated.
        internal class FontToRender
        {
            /// <summary>
            /// Without an explicit scale, the text is drawn at scale one.
            /// </summary>
            public FontToRender(int setX, int setY, string setText,
                Color setColor)
            {
                x = setX;
                y = setY;
                text = setText;
                color = setColor;
                scale = Vector2.One;
            }

            /// <summary>
            /// Scale multiplies the glyph size and advance, not the origin.
            /// </summary>
            public FontToRender(int setX, int setY, string setText,
                Color setColor, Vector2 setScale)
            {
                x = setX;
                y = setY;
                text = setText;
                color = setColor;
                scale = setScale;
            }

            public int x;
            public int y;
            public string text;
            public Color color;
            public Vector2 scale;
        }
        #endregion

        private Texture2D m_FontTexture;
        public static int Height
        {
            // 33 - 5 = 28 pixels, which is used for centring and hit testing.
            get { return FontHeight - SubRenderHeight; }
        }
        private const int FontHeight = 33;
        private const int SubRenderHeight = 5;

        // This array holds the rectangles of every letter in the font.
        // Eg. letter "A" (ASCII 65) can be found at [65-32]=[33].
        // The ASCII code for space is 32, so we need to subtract this from 
        // any letter to get the right index.
        //   Unchanging caps
        private static Rectangle[] CharRects =
		{
			new Rectangle(0, 0, 8, 34), // space 32
            new Rectangle(9, 0, 13, 34), //! exclam 33
            new Rectangle(26, 0, 16, 34), //" quotedbl 34
            new Rectangle(45, 0, 19, 34), // # numbersign 35
            new Rectangle(68, 0, 17, 35), // $ dollar 36
            new Rectangle(88, 0, 27, 34), // % percent 37
            new Rectangle(117, 0, 23, 34), // & ampersand 38
            new Rectangle(142, 0, 11, 34), // ' quotesingle 39
            new Rectangle(157, 0, 14, 36), // ( parenleft 40
            new Rectangle(175, 0, 14, 36), // ) parenright 41
            new Rectangle(193, 0, 16, 34), // * asterisk 42
            new Rectangle(213, 0, 17, 34), // + plus 43
            new Rectangle(235, 0, 10, 38), // , comma 44
            new Rectangle(250, 0, 13, 34), // - hyphen 45
            new Rectangle(268, 0, 11, 35), // . period 46
            new Rectangle(281, 0, 18, 35), // / slash 47
            new Rectangle(301, 0, 21, 34), // 0 zero 48
            new Rectangle(7, 35, 15, 34), // 1 one 49
            new Rectangle(26, 35, 17, 34), // 2 two 50
            new Rectangle(46, 35, 18, 35), // 3 three 51
            new Rectangle(65, 35, 23, 34), // 4 four 52
            new Rectangle(89, 35, 19, 35), // 5 five 53
            new Rectangle(110, 35, 20, 35), // 6 six 54
            new Rectangle(133, 35, 19, 35), // 7 seven 55
            new Rectangle(154, 35, 20, 35), // 8 eight 56
            new Rectangle(177, 35, 20, 35), // 9 nine 57
            new Rectangle(200, 35, 12, 35), // : colon 58
            new Rectangle(217, 35, 11, 39), // ; semicolon 59
            new Rectangle(232, 35, 14, 34), // < less 60
            new Rectangle(251, 35, 17, 34), // = equal 61
            new Rectangle(272, 35, 14, 34), // > greater 62
            new Rectangle(290, 35, 17, 35), // ? question 63
            new Rectangle(310, 35, 26, 34), // @ at 64

            new Rectangle(6, 71, 24, 35), // A A_capital 65
            new Rectangle(32, 71, 24, 35), // B B_capital 66
            new Rectangle(57, 71, 22, 35), // C C_capital 67
            new Rectangle(82, 71, 24, 35), // D D_capital 68
            new Rectangle(109, 71, 20, 34), // E E_capital 69
            new Rectangle(131, 71, 20, 34), // F F_capital 70
            new Rectangle(153, 71, 25, 35), // G G_capital 71
            new Rectangle(180, 71, 27, 34), // H H_capital 72
            new Rectangle(209, 71, 15, 34), // I I_capital 73
            new Rectangle(226, 71, 17, 35), // J J_capital 74
            new Rectangle(246, 71, 26, 35), // K K_capital 75
            new Rectangle(274, 71, 20, 34), // L L_capital 76
            new Rectangle(296, 71, 29, 35), // M M_capital 77
            new Rectangle(7, 107, 23, 34), // N N_capital 78
            new Rectangle(32, 107, 25, 35), // O O_capital 79
            new Rectangle(59, 107, 24, 34), // P P_capital 80
            new Rectangle(85, 107, 25, 39), // Q Q_capital 81
            new Rectangle(112, 107, 24, 35), // R R_capital 82
            new Rectangle(138, 107, 19, 35), // S S_capital 83
            new Rectangle(159, 107, 23, 34), // T T_capital 84
            new Rectangle(184, 107, 25, 35), // U U_capital 85
            new Rectangle(211, 107, 24, 34), // V V_capital 86
            new Rectangle(237, 107, 35, 34), // W W_capital 87
            new Rectangle(274, 107, 26, 34), // x X_capital 88
            new Rectangle(7, 148, 25, 34), // y Y_capital 89
            new Rectangle(34, 148, 23, 34), // z Z_capital 90
            new Rectangle(60, 148, 16, 38), // [ bracketleft 91
            new Rectangle(77, 148, 18, 36), // \ backslash 92
            new Rectangle(96, 148, 16, 38), // ] bracketright 93
            new Rectangle(118, 148, 16, 34), // ^ asciicircum 94
            new Rectangle(139, 148, 20, 39), // _ underscore 95
            new Rectangle(166, 148, 12, 34), // ` grave 96

            // All small lowercase copies of capitals
            new Rectangle(6, 71, 24, 35),// A a 97
            new Rectangle(32, 71, 24, 35),// B b 98
            new Rectangle(57, 71, 22, 35),// C c 99
            new Rectangle(82, 71, 24, 35),// D d 100
            new Rectangle(109, 71, 20, 34),// E e 101
            new Rectangle(131, 71, 20, 34),// F f 102
            new Rectangle(153, 71, 25, 35),// G g 103
            new Rectangle(180, 71, 27, 34),// H h 104
            new Rectangle(209, 71, 15, 34),// I i 105
            new Rectangle(226, 71, 17, 35),// J j 106
            new Rectangle(246, 71, 26, 35),// K k 107
            new Rectangle(274, 71, 20, 34),// L l 108
            new Rectangle(296, 71, 29, 35),// M m 109
            new Rectangle(7, 107, 23, 34),// N n 110
            new Rectangle(32, 107, 25, 35),// O o 111
            new Rectangle(59, 107, 24, 34),// P p 112
            new Rectangle(85, 107, 25, 39),// Q q 113
            new Rectangle(112, 107, 24, 35),// R r 114
            new Rectangle(138, 107, 19, 35),// S s 115
            new Rectangle(159, 107, 23, 34),// T t 116
            new Rectangle(184, 107, 25, 35),// U u 117
            new Rectangle(211, 107, 24, 34),// V v 118
            new Rectangle(237, 107, 35, 34),// W w 119
            new Rectangle(274, 107, 26, 34),// x x 120
            new Rectangle(7, 148, 25, 34),// y y 121
            new Rectangle(34, 148, 23, 34),// z z 122

            new Rectangle(185, 148, 16, 38), // { braceleft 123
            new Rectangle(243, 148, 10, 38), // | bar 124
            new Rectangle(205, 148, 15, 38), // } braceright 125
            new Rectangle(224, 148, 16, 35), //~ asciitilde 126
		};

        // Here is the array that collects the texts to be rendered
        // at the end of each frame.
        private static List<FontToRender> remTexts =
            new List<FontToRender>();
        /// <summary>
        /// You might want to adapt the texture loading for your game.
        /// </summary>
        public TextureFont()
        {
            // ContentManager caches assets by name, so every instance shares the same texture.
            m_FontTexture = Game1.Instance.Content.Load<Texture2D>("misc/GameFont");
        }

        /// <summary>
        /// Clean up the font
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // The class has no finalizer. This keeps the usual pattern for subclasses that add
            // one.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clean up the resources used
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
			// The texture is owned by the ContentManager that loaded it. Disposing it here would
			// break other users of the same cached asset, so the reference is only dropped.
			if(disposing)
			{
                // Set to null and allow it to be garbage collected in our own
                // good time.  Disposing it manually is probably a bad idea...
                m_FontTexture = null;
			}
        }

        /// <summary>
        /// Returns the length of a word if rendered right now
        /// </summary>
        /// <param name="text">The string measured</param>
        /// <returns>The width</returns>
        public static int GetTextWidth(string text)
        {
            // Each character adds its cell width minus 2, matching the advance in WriteAll.
            // Characters outside 32..126 add nothing. For example, "AB" gives (24 - 2) + (24 - 2)
            // = 44. The result is unscaled.
            int length = 0;
            char[] chars = text.ToCharArray();
            // Iterating chars as int gives their code, which is used to index CharRects from the
            // space character.
            foreach (int charVal in chars)
            {
                if (charVal >= 32 && charVal - 32 < CharRects.Length)
                {
                    length += CharRects[charVal - 32].Width - 2;
                }
            }
            return length;

        }

        // Convenient methods for writing a message
        public static void WriteText(int x, int y, string text, Color color)
        {
            FontToRender ftr = new FontToRender(x, y, text, color);
            // This only queues the text. Nothing appears until WriteAll runs, and the text is
            // drawn in queue order.
            remTexts.Add(ftr);
        }

        public static void WriteText(int x, int y, string text)
        {
            FontToRender ftr = new FontToRender(x, y, text, Color.White);
            remTexts.Add(ftr);
        }

        /// <summary>
        /// The scale changes the glyph size and advance, but x and y stay the unscaled top-left
        /// origin.
        /// </summary>
        public static void WriteText(int x, int y, string text, Color color, Vector2 scale)
        {
            FontToRender ftr = new FontToRender(x, y, text, color, scale);
            remTexts.Add(ftr);
        }

        /// <summary>
        /// WriteTextCentered... WTC!
        /// </summary>
        /// <param name="x">The x-coordinate of the center of the text</param>
        /// <param name="y">The y-coordinate of the center of the text</param>
        /// <param name="text">The text itself</param>
        public static void WriteTextCentered(int x, int y, string text)
        {
            // Integer division halves both sizes. For example, at x = 100, "AB" starts at 100 - 44
            // / 2 = 78, and the top is y - 28 / 2 = y - 14.
            WriteText(x - GetTextWidth(text) / 2, y - Height / 2, text);
        }

        /// <summary>
        /// Both offsets use the scaled size, so x and y stay the centre at any scale.
        /// </summary>
        public static void WriteTextCentered(int x, int y, string text, Color color, Vector2 scale)
        {
            int centerX = GetTextWidth(text);

            // Half of the scaled size is rounded with Math.Round, whose default rounds midpoints
            // to even. For example, "AB" at scale 1.5 gives 44 * 1.5 / 2 = 33.
            FontToRender ftr = new FontToRender(x - (int)Math.Round(centerX * scale.X / 2f), y - (int)Math.Round(Height * scale.Y / 2f), text, color, scale);
            remTexts.Add(ftr);
        }

        /// <summary>
        /// Returns true if the mouse is over the rectangle centered on X and Y
        /// </summary>
        /// <param name="x">The x-coordinate of the center of the text</param>
        /// <param name="y">The y-coordinate of the center of the text</param>
        /// <param name="text">The text itself</param>
        /// <param name="scale">The dimensional scale to add</param>
        public static bool IsMouseOverText(int x, int y, string text, Vector2 scale, bool bCentered, Vector2 mousePos)
        {
            int width = (int)Math.Round(GetTextWidth(text) * scale.X);
            int height = (int)Math.Round(Height * scale.Y);
            // The unscaled origin is the top-left corner of the hit area unless bCentered is set.
            Rectangle textRectangle = new Rectangle(x, y, width, height);
            if (bCentered)
            {
                // Shifting right by one halves the non-negative sizes, rounding down.
                textRectangle.X = textRectangle.X - (width >> 1);
                textRectangle.Y = textRectangle.Y - (height >> 1);
            }
            // Rectangle.Contains includes the left and top edges and excludes the right and bottom
            // ones. The mouse position is truncated toward zero.
            return textRectangle.Contains(new Point((int)mousePos.X, (int)mousePos.Y));

        }

        /// <summary>
        /// Renders all the text lines added since the last call of this method.
        /// </summary>
        /// <param name="spriteBatch">The spritebatch to draw it all on</param>
        public void WriteAll(SpriteBatch spriteBatch)
        {
            // Nothing is queued, so there is nothing to draw or clear.
            if (remTexts.Count == 0)
                return;

            for (int i = 0; i < remTexts.Count; i++)
            {
                FontToRender ftr = remTexts[i];
                int x = ftr.x;
                int y = ftr.y;
                Color textColor = ftr.color;
                // A queued null text throws here, before the queue is cleared.
                char[] chars = ftr.text.ToCharArray();
                // Draws each character of the text one-by-one.
                foreach (int charVal in chars)
                {
                    // Check for valid ASCII character.
                    if (charVal >= 32 && charVal - 32 < CharRects.Length)
                    {
                        // Sticks the character on the screen.
                        Rectangle rect = CharRects[charVal - 32];
                        // Shifts the source window 3 rows down the texture while keeping the full
                        // cell height, so 'A' (71, height 35) is sampled from rows 74 to 108
                        // rather than 71 to 105.
                        rect.Y += 3;
                        // The glyph is placed 5 pixels above the requested y. This offset is not
                        // scaled, while the size is.
                        Rectangle outputRawRect = new Rectangle(x, y - 5, rect.Width, rect.Height);
                        outputRawRect.Width = (int)Math.Round(outputRawRect.Width * ftr.scale.X);
                        outputRawRect.Height = (int)Math.Round(outputRawRect.Height * ftr.scale.Y);
                        spriteBatch.Draw(m_FontTexture, outputRawRect, rect, textColor);
                        // Moves to the next character position. Subtracting the
                        // exta 2 pixels here avoids the border effect problem.
                        // But some letters may draw too close with
                        // this method, you need to test.
                        int movePos = CharRects[charVal - 32].Width - 2;
                        // The advance is the unscaled width minus 2, rounded for each character.
                        // At fractional scales the rounding adds up along a string, so the drawn
                        // width can differ from GetTextWidth times the scale.
                        x += (int)Math.Round(movePos * ftr.scale.X);
                    }
                }
            }
            // The queue is static and shared by every instance, so whichever instance calls this
            // draws and empties all text queued since the last call.
            remTexts.Clear();
        }

        public static List<string> SplitText(string text, int maxWidth)
        {
            // Text is split only at spaces, unless a word alone is too wide. Empty text gives one
            // empty line, and null text throws.
            List<string> splitText = new List<string>();
            // readSoFar is the width of the committed text in resText. readSoFarWidth is the width
            // of the pending word in delayedText, including its leading space.
            int readSoFar = 0;
            int readSoFarWidth = 0;
            string resText = "";
            string delayedText = "";
            for (int i = 0; i < text.Length; ++i)
            {
                string letter = text.Substring(i, 1);
                int letterWidth = TextureFont.GetTextWidth(letter);
                // if we haven't overstepped the boundary, continue
                if (readSoFar + readSoFarWidth + letterWidth < maxWidth)
                {
                    // Take back what we've read so far
                    if (letter == " ")
                    {
                        // A space inside the limit commits the pending word to the line. The space
                        // then starts the next pending word, so its width is only committed with
                        // that word.
                        resText += delayedText;
                        readSoFar += readSoFarWidth;
                        readSoFarWidth = letterWidth;
                        delayedText = " ";
                    }
                    else
                    {
                        delayedText += letter;
                        readSoFarWidth += letterWidth;
                    }
                }
                else
                // if we have overstepped the boundary...
                {
                    // If we're attempting to extend beyond the boundary
                    // with a space, start a new "line"
                    if (letter == " ")
                    {
                        // The overflowing space is dropped, and the line ends with the pending
                        // word.
                        splitText.Add(resText + delayedText);
                        resText = "";
                        readSoFar = 0;
                        readSoFarWidth = 0;
                        delayedText = "";
                    }
                    // Otherwise, start a new "line" of our own volition
                    else if (readSoFar > 0)
                    {
                        splitText.Add(resText);
                        resText = "";
                        readSoFar = 0;
                        // The pending word moves to the new line without its leading space; a
                        // space is 8 - 2 = 6 wide. The width check keeps Substring off an empty
                        // pending string.
                        if (readSoFarWidth > 0 && delayedText.Substring(0, 1) == " ")
                        {
                            delayedText = delayedText.Substring(1);
                            readSoFarWidth -= TextureFont.GetTextWidth(" ");
                        }
                        delayedText += letter;
                        readSoFarWidth += letterWidth;
                    }
                    // The word alone is too wide for a line, so break it here
                    else
                    {
                        // Nothing is committed, so the word alone fills the line and is cut
                        // mid-word. If the first letter is already too wide, this adds an empty
                        // line.
                        splitText.Add(delayedText);
                        delayedText = letter;
                        readSoFarWidth = letterWidth;
                    }
                }
            }
            // NOW go ahead and finish our string
            splitText.Add(resText + delayedText);
            return splitText;
        }
    }
}
