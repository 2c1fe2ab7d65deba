using System;
using System.Drawing;
using FrameProcessor;
using Xunit;

namespace Tests
{
	internal static class Frames
	{
		public static readonly IFrameFilterFactory Factory = new FrameFilterFactory();

		public static Bitmap Create(int width, int height, Color color)
		{
			var frame = new Bitmap(width, height);
			// 96 dpi, as on Windows: under Mono a new bitmap has none, which SetResolution refuses.
			frame.SetResolution(96, 96);
			using (var graphics = Graphics.FromImage(frame))
				graphics.Clear(color);
			return frame;
		}

		/// <summary>
		/// Runs a copy of the frame through the filter and returns what comes out.
		/// </summary>
		public static Bitmap Process(IFrameFilter filter, Bitmap frame, DateTime captured = default(DateTime))
		{
			Image image = new Bitmap(frame);
			filter.ProcessFrame(ref image, captured);
			return (Bitmap)image;
		}

		/// <summary>
		/// The bounds of the pixels that differ between two frames of one size; empty when none do.
		/// </summary>
		public static Rectangle ChangedArea(Bitmap before, Bitmap after)
		{
			Assert.Equal(before.Size, after.Size);
			int left = int.MaxValue, top = int.MaxValue, right = -1, bottom = -1;
			for (var y = 0; y < before.Height; y++)
				for (var x = 0; x < before.Width; x++)
				{
					if (before.GetPixel(x, y) == after.GetPixel(x, y))
						continue;
					left = Math.Min(left, x);
					top = Math.Min(top, y);
					right = Math.Max(right, x);
					bottom = Math.Max(bottom, y);
				}
			return right < 0 ? Rectangle.Empty : Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
		}

		public static void AssertColor(Color expected, Color actual, int tolerance = 3)
		{
			Assert.InRange(actual.R, expected.R - tolerance, expected.R + tolerance);
			Assert.InRange(actual.G, expected.G - tolerance, expected.G + tolerance);
			Assert.InRange(actual.B, expected.B - tolerance, expected.B + tolerance);
		}
	}
}
