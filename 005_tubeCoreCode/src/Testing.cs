/*
 * Draws one filled and outlined shape onto a new bitmap of a given size. RandomImage holds the
 * fill colour, size, padding, border and shape settings. CreateImage reads these settings, shrinks
 * the drawing area by Padding on every side, fills the chosen shape and then outlines it. It keeps
 * the bitmap in Image and also returns it. GetImage builds an instance and draws it in one call.
 */
using System.Drawing;
using System.Collections.Generic;


namespace tubeCore.Code
{
    #region TEST CLASS

    public class Testing
    {
        #region Image Generation

        public class RandomImage
        {
            public enum eShape { Circle, Square, Triangle, Rectangle };
            private Rectangle _rectangle;
            public Color Color { get; set; }
            public int Width { get; private set; }
            public int Height { get; private set; }
            public int Padding { get; set; }
            /// <summary>
            /// Built from Width and Height on first read and then cached; those setters are private
            /// and only the constructor sets them, so the cache stays in step.
            /// </summary>
            public Rectangle Rectangle { get { if (_rectangle.IsEmpty) _rectangle = new Rectangle(0, 0, Width, Height); return _rectangle; } }
            public Color BorderColor { get; set; }
            public float BorderWidth { get; set; }
            public eShape Shape { get; set; }
            public Image Image { get; private set; }

            public RandomImage(Color color, int width, int height, eShape shape)
            {
                Color = color;
                // The border starts in the fill colour, so the outline blends in but still widens
                // the shape by half the pen width.
                BorderColor = color;
                BorderWidth = 3;
                Width = width;
                Height = height;
                Shape = shape;
            }

            public Image CreateImage()
            {
                var bmp = new Bitmap(Width, Height);
                var pen = new Pen(BorderColor, BorderWidth);
                var brush = new SolidBrush(Color);
                var graphic = Graphics.FromImage(bmp);
                // Padding is taken off each side, so a 100x80 image with Padding 10 gives area
                // (10,10,80,60).
                var area = new Rectangle(Rectangle.X + Padding, Rectangle.Y + Padding, Rectangle.Width - 2 * Padding, Rectangle.Height - 2 * Padding);

                var points = new List<PointF>();

                switch (Shape)
                {
                    case eShape.Circle:
                        graphic.FillEllipse(brush, area);
                        graphic.DrawEllipse(pen, area);
                        break;

                    case eShape.Square:
                        // The side is the smaller area dimension, anchored at the top-left corner;
                        // an 80x60 area gives a 60x60 square.
                        var size = area.Width > area.Height ? area.Height : area.Width;
                        graphic.FillRectangle(brush, area.X, area.Y, size, size);
                        graphic.DrawRectangle(pen, area.X, area.Y, size, size);
                        break;

                    case eShape.Triangle:
                        // The apex sits at the centre of the top edge, and the base runs along the
                        // bottom edge.
                        points.Add(new PointF(area.Left + area.Size.Width/2F, area.Top));
                        points.Add(new PointF(area.Left, area.Bottom));
                        points.Add(new PointF(area.Right, area.Bottom));
                        graphic.FillPolygon(brush, points.ToArray());
                        graphic.DrawPolygon(pen, points.ToArray());
                        break;

                    case eShape.Rectangle:
                        graphic.FillRectangle(brush, area);
                        graphic.DrawRectangle(pen, area);
                        break;

                    default:
                        throw new System.ArgumentOutOfRangeException();
                }

                // Only the drawing tools are released here; the bitmap stays alive for the caller.
                pen.Dispose();
                brush.Dispose();
                graphic.Dispose();

                Image = bmp;
                return bmp;
            }

            public static Image GetImage(Color color, int width, int height, eShape shape)
            {
                var random = new RandomImage(color, width, height, shape);
                return random.CreateImage();
            }
        }

        #endregion


    }

    #endregion
}
