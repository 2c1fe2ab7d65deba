// Stand-in for AForge.Imaging's RotateNearestNeighbor, which no registry here serves: only the
// members that the frame filters call, done with System.Drawing.
using System;
using System.Drawing;

namespace AForge.Imaging.Filters
{
	public class RotateNearestNeighbor
	{
		public RotateNearestNeighbor(double angle, bool keepSize)
		{
			Angle = angle;
			m_KeepSize = keepSize;
		}

		public double Angle { get; set; }

		/// <summary>
		/// Returns a new bitmap turned counter-clockwise by Angle degrees; unless the size is kept,
		/// it is the bounding box of the turned image, and what the image does not cover is black.
		/// </summary>
		public Bitmap Apply(Bitmap image)
		{
			var radians = Angle * Math.PI / 180.0;
			var cos = Math.Cos(radians);
			var sin = Math.Sin(radians);
			var width = image.Width;
			var height = image.Height;
			if (!m_KeepSize)
			{
				width = (int)Math.Round(image.Width * Math.Abs(cos) + image.Height * Math.Abs(sin));
				height = (int)Math.Round(image.Width * Math.Abs(sin) + image.Height * Math.Abs(cos));
			}

			var result = new Bitmap(width, height);
			var centerX = (image.Width - 1) / 2.0;
			var centerY = (image.Height - 1) / 2.0;
			for (var y = 0; y < height; y++)
			{
				var dy = y - (height - 1) / 2.0;
				for (var x = 0; x < width; x++)
				{
					// Each pixel takes the source pixel nearest to where the turn brings it from.
					var dx = x - (width - 1) / 2.0;
					var sourceX = (int)Math.Round(centerX + dx * cos - dy * sin);
					var sourceY = (int)Math.Round(centerY + dx * sin + dy * cos);
					var inside = sourceX >= 0 && sourceY >= 0 && sourceX < image.Width && sourceY < image.Height;
					result.SetPixel(x, y, inside ? image.GetPixel(sourceX, sourceY) : Color.Black);
				}
			}
			return result;
		}

		#region Private Fields

		private readonly bool m_KeepSize;

		#endregion
	}
}
