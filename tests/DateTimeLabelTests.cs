/*
 * Draws the time on a black 200 by 50 frame and compares pixels to check placement, per-frame text
 * and the Enabled switch.
 */
using System;
using System.Drawing;
using Example;
using Xunit;

namespace Tests
{
	public class DateTimeLabelTests
	{
		private static Bitmap Label(bool enabled, DateTime captured)
		{
			var settings = new DateTimeLabelSettings
			{
				Enabled = enabled,
				Format = "HH:mm:ss",
				ForeColor = Color.White,
				BackColor = Color.Blue,
				FontSizeScalingFactor = 0.08,
				X = 10,
				Y = 20,
			};
			return Frames.Process(Frames.Factory.CreateDateTimeOverlayFilter(settings), Frames.Create(200, 50, Color.Black), captured);
		}

		[Fact]
		public void EachFrameShowsItsOwnTime()
		{
			var frame = Frames.Create(200, 50, Color.Black);
			var first = Label(true, new DateTime(2026, 1, 1, 10, 0, 0));
			var second = Label(true, new DateTime(2026, 1, 1, 11, 11, 11));

			var box = Frames.ChangedArea(frame, first);
			// X 10 and Y 20 percent of a 200 by 50 frame give (20, 10).
			Assert.Equal(new Point(20, 10), box.Location);
			// The two times fill the same box yet differ inside it, so each frame's own arrival
			// time is drawn.
			Assert.Equal(box, Frames.ChangedArea(frame, second));
			Assert.NotEqual(Rectangle.Empty, Frames.ChangedArea(first, second));
		}

		[Fact]
		public void DisabledLabelLeavesTheFrame()
		{
			// Disabled, the filter must leave every pixel as it was.
			var result = Label(false, DateTime.Now);
			Assert.Equal(Rectangle.Empty, Frames.ChangedArea(Frames.Create(200, 50, Color.Black), result));
		}
	}
}
