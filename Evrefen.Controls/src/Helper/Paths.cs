using System.Drawing.Drawing2D;
using System.Drawing;

namespace Evrefen.Controls.Helper
{
	/// <summary>
	/// Class for creating special Graphics pathes, used to draw the buttons on the NavBar.
	/// </summary>
	internal class Paths
	{
		#region Methods

		/// <summary>
		/// Creates a path describing a rounded rectangle.
		/// </summary>
		/// <param name="rect">Rectangle to draw curved corners.</param>
		/// <returns>The rounded rectangle</returns>
		internal static GraphicsPath RoundedRect(RectangleF rect)
		{
			// Uses a corner radius of 5 and a margin of 2, and rounds all four corners.
			return RoundedRect(rect, 5, 2, Corner.All);
		}

		/// <summary>
		/// Creates a path describing a rounded rectangle.
		/// </summary>
		/// <param name="rect">Rectangle to draw curved corners.</param>
		/// <param name="cornerradius">Radius of the rounded corner</param>
		/// <param name="margin">Size of margins</param>
		/// <param name="roundedcorners">Specifies the corners to be drawn rounded. Value of Corner.None means drawing a rectangle without curved corners.</param>
		/// <returns>The rounded rectangle with the specified margins</returns>
		public static GraphicsPath RoundedRect(RectangleF rect, int cornerradius, int margin, Corner roundedcorners)
		{
			// The outline runs clockwise from the top left, so every segment must start where the
			// one before it ended.
			GraphicsPath roundRect = new GraphicsPath();
			float x = rect.X;
			float y = rect.Y;
			float width = rect.Width;
			float height = rect.Height;
			// The margin insets every edge, so a 100 wide rectangle with a margin of 2 gives an
			// outline from x+2 to x+98.
			int m = margin;
			int r = cornerradius;

			roundRect.StartFigure();

			//Top left corner
			if (roundedcorners == Corner.All || roundedcorners == Corner.TopLeft)
			{
				// The arc's bounding box is 2r square, so with r = 5 it spans 10 pixels; an angle
				// of 180 with a sweep of 90 draws the quarter from the left side up to the top.
				roundRect.AddArc(CtrlHelper.CheckedRectangleF(x + m, y + m, 2 * r, 2 * r), 180, 90);
			}
			else
			{
				// A square corner still takes up r on each side, so the straight borders join at
				// the same points as they would after an arc.
				roundRect.AddLine(new PointF(x + m, y + m + r), new PointF(x + m, y + m));
				roundRect.AddLine(new PointF(x + m, y + m), new PointF(x + m + r, y + m));
			}

			//Top border
			roundRect.AddLine(new PointF(x + m + r, y + m), new PointF(x + width - m - r, y + m));

			//Top right corner
			if (roundedcorners == Corner.All || roundedcorners == Corner.TopRight)
			{
				// Only Corner.All or the matching single value rounds a corner, so a combination
				// of two corners is drawn fully square.
				roundRect.AddArc(CtrlHelper.CheckedRectangleF(x + width - m - 2 * r, y + m, 2 * r, 2 * r), 270, 90);
			}
			else
			{
				roundRect.AddLine(new PointF(x + width - m - r, y + m), new PointF(x + width - m, y + m));
				roundRect.AddLine(new PointF(x + width - m, y + m), new PointF(x + width - m, y + m + r));
			}

			//Right border
			roundRect.AddLine(new PointF(x + width - m, y + m + r), new PointF(x + width - m, y + height - m - r));

			//Bottom right corner
			if (roundedcorners == Corner.All || roundedcorners == Corner.BottomRight)
			{
				roundRect.AddArc(CtrlHelper.CheckedRectangleF(x + width - m - 2 * r, y + height - m - 2 * r, 2 * r, 2 * r), 0, 90);
			}
			else
			{
				roundRect.AddLine(new PointF(x + width - m, y + height - m - r), new PointF(x + width - m, y + height - m));
				roundRect.AddLine(new PointF(x + width - m, y + height - m), new PointF(x + width - m - r, y + height - m));
			}

			//Bottom border
			roundRect.AddLine(new PointF(x + width - m - r, y + height - m), new PointF(x + m + r, y + height - m));

			//Left corner
			if (roundedcorners == Corner.All || roundedcorners == Corner.BottomLeft)
			{
				roundRect.AddArc(CtrlHelper.CheckedRectangleF(x + m, y + height - m - 2 * r, 2 * r, 2 * r), 90, 90);
			}
			else
			{
				roundRect.AddLine(new PointF(x + m + r, y + height - m), new PointF(x + m, y + height - m));
				roundRect.AddLine(new PointF(x + m, y + height - m), new PointF(x + m, y + height - m - r));
			}

			//Left border
			roundRect.AddLine(new PointF(x + m, y + height - m - r), new PointF(x + m, y + m + r));

			// Closing the figure joins the end of the left border back to the start of the top
			// left corner.
			roundRect.CloseFigure();

			return roundRect;
		}

		/// <summary>
		/// Creates a path describing a rounded rectangle.
		/// </summary>
		/// <param name="location">Start Point of the rectangle</param>
		/// <param name="size">Size of the rectangle</param>
		/// <returns>The rounded rectangle</returns>
		public static GraphicsPath RoundedRect(Point location, Size size)
		{
			// Uses the same defaults as the other short overloads: radius 5, margin 2, all corners
			// rounded.
			return RoundedRect(location, size, 5, 2, Corner.All);
		}

		/// <summary>
		/// Creates a path describing a rounded rectangle.
		/// </summary>
		/// <param name="location">Start Point of the rectangle</param>
		/// <param name="size">Size of the rectangle</param>
		/// <param name="cornerradius">Radius of the rounded corner</param>
		/// <param name="margin">Size of margins</param>
		/// <param name="roundedcorners">Specifies the corners to be drawn rounded. Value of Corner.None means drawing a rectangle without curved corners.</param>
		/// <returns>The rounded rectangle with the specified margins</returns>
		public static GraphicsPath RoundedRect(Point location, Size size, int cornerradius, int margin, Corner roundedcorners)
		{
			return RoundedRect(CtrlHelper.CheckedRectangleF(location.X, location.Y, size.Width, size.Height), cornerradius, margin, roundedcorners);
		}

		public static GraphicsPath RoundedRect(int x, int y, int width, int height)
		{
			return RoundedRect(x, y, width, height, 5, 2, Corner.All);
		}

		public static GraphicsPath RoundedRect(int x, int y, int width, int height, int cornerradius, int margin, Corner roundedcorners)
		{
			return RoundedRect(CtrlHelper.CheckedRectangleF(x, y, width, height), cornerradius, margin, roundedcorners);
		}

		public static GraphicsPath RoundedRect(Rectangle rect)
		{
			return RoundedRect(rect, 5, 2, Corner.All);
		}

		public static GraphicsPath RoundedRect(Rectangle rect, int cornerradius, int margin, Corner roundedcorners)
		{
			return RoundedRect(CtrlHelper.CheckedRectangleF(rect.Left, rect.Top, rect.Width, rect.Height), cornerradius, margin, roundedcorners);
		}

		public static GraphicsPath RoundedRect(PointF location, SizeF size)
		{
			return RoundedRect(location, size, 5, 2, Corner.All);
		}

		public static GraphicsPath RoundedRect(PointF location, SizeF size, int cornerradius, int margin, Corner roundedcorners)
		{
			return RoundedRect(CtrlHelper.CheckedRectangleF(location.X, location.Y, size.Width, size.Height), cornerradius, margin, roundedcorners);
		}

		public static GraphicsPath MSNLike(RectangleF rect)
		{
			// The tab is 100 wide and 20 high, with a corner radius of 5 and a margin of 2.
			return MSNLike(rect, 100, 20, 5, 2, Corner.All);
		}

		/// <summary>
		/// Unlike RoundedRect, Corner.All rounds no corner here; only a single matching Corner
		/// value rounds its corner.
		/// </summary>
		public static GraphicsPath MSNLike(RectangleF rect, int tabwidth, int tabheight, int cornerradius, int margin, Corner roundedcorners)
		{
			GraphicsPath roundRect = new GraphicsPath();
			float x = rect.X;
			float y = rect.Y;
			float width = rect.Width;
			float height = rect.Height;
			// The body starts tH lower than the top edge, because the band above it holds the tab.
			float m = margin;
			int r = cornerradius;
			int tW = tabwidth;
			int tH = tabheight;

			roundRect.StartFigure();

			//Top left corner
			if (roundedcorners == Corner.TopLeft)
			{
				// The top left corner sits on the lowered body top at y + m + tH, not at the top
				// of the rectangle.
				roundRect.AddArc(CtrlHelper.CheckedRectangleF(x + m, y + m + tH, 2 * r, 2 * r), 180, 90);
			}
			else
			{
				roundRect.AddLine(new PointF(x + m, y + m + r + tH), new PointF(x + m, y + m + tH));
				roundRect.AddLine(new PointF(x + m, y + m + tH), new PointF(x + m + r, y + m + tH));
			}

			//Top border
			roundRect.AddLine(new PointF(x + m + r, y + m + tH), new PointF(x + width - m - tW - tH, y + m + tH));

			//MSN Like rounded Tab
			roundRect.AddBezier(new PointF(x + width - m - tW - tH, y + m + tH),
				new PointF(x + width - m - tW, y + m + tH),
				new PointF(x + width - m - tW, y + m),
				new PointF(x + width - m - tW + tH, y + m));

			// The tab top runs from the end of the curve to the top right corner, so the tab ends
			// flush with the right edge.
			roundRect.AddLine(new PointF(x + width - m - tW + tH, y + m), new PointF(x + width - m - r, y + m));

			//Top right corner
			if (roundedcorners == Corner.TopRight)
			{
				// The top right corner uses y + m because it belongs to the raised tab.
				roundRect.AddArc(CtrlHelper.CheckedRectangleF(x + width - m - 2 * r, y + m, 2 * r, 2 * r), 270, 90);
			}
			else
			{
				roundRect.AddLine(new PointF(x + width - m - r, y + m), new PointF(x + width - m, y + m));
				roundRect.AddLine(new PointF(x + width - m, y + m), new PointF(x + width - m, y + m + r));
			}

			//Right border
			roundRect.AddLine(new PointF(x + width - m, y + m + r), new PointF(x + width - m, y + height - m - r));

			//Bottom right corner
			if (roundedcorners == Corner.BottomRight)
			{
				roundRect.AddArc(CtrlHelper.CheckedRectangleF(x + width - m - 2 * r, y + height - m - 2 * r, 2 * r, 2 * r), 0, 90);
			}
			else
			{
				roundRect.AddLine(new PointF(x + width - m, y + height - m - r), new PointF(x + width - m, y + height - m));
				roundRect.AddLine(new PointF(x + width - m, y + height - m), new PointF(x + width - m - r, y + height - m));
			}

			//Bottom border
			roundRect.AddLine(new PointF(x + width - m - r, y + height - m), new PointF(x + m + r, y + height - m));

			//Left corner
			if (roundedcorners == Corner.BottomLeft)
			{
				roundRect.AddArc(CtrlHelper.CheckedRectangleF(x + m, y + height - m - 2 * r, 2 * r, 2 * r), 90, 90);
			}
			else
			{
				roundRect.AddLine(new PointF(x + m + r, y + height - m), new PointF(x + m, y + height - m));
				roundRect.AddLine(new PointF(x + m, y + height - m), new PointF(x + m, y + height - m - r));
			}

			//Left border
			roundRect.AddLine(new PointF(x + m, y + height - m - r), new PointF(x + m, y + m + r + tH));

			roundRect.CloseFigure();

			return roundRect;
		}
		#endregion
	}
}
