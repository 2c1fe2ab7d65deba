/*
 * Draws the RTF caption Door in red over a half-transparent white box on a black 200 by 100 frame
 * and checks placement, colour, centring and the Enabled switch.
 */
using System.Drawing;
using Example;
using Xunit;

namespace Tests
{
	public class TextLabelTests
	{
		private static Bitmap Caption(TextLabelSettings settings)
		{
			// Caption overwrites text, colours and size, so tests vary only placement and
			// switches.
			settings.RtfString = @"{\rtf1\ansi{\colortbl;\red255\green0\blue0;}\cf1 Door\par}";
			settings.BackColor = Color.White;
			settings.AlphaValue = 128;
			settings.FontSizeScalingFactor = 0.1;
			return Frames.Process(Frames.Factory.CreateTextOverlayFilter(settings), Frames.Create(200, 100, Color.Black));
		}

		[Fact]
		public void CaptionLandsAtXAndYWithTheRtfColour()
		{
			var result = Caption(new TextLabelSettings { X = 10, Y = 20 });
			var box = Frames.ChangedArea(Frames.Create(200, 100, Color.Black), result);
			// X 10 and Y 20 percent of 200 by 100 give (20, 20).
			Assert.Equal(new Point(20, 20), box.Location);
			// White at alpha 128 over black gives about (128, 128, 128) just inside the box.
			Frames.AssertColor(Color.FromArgb(128, 128, 128), result.GetPixel(21, 21));

			// Counting clearly red pixels (R over 200, G under 60) shows the RTF colour table
			// reaches the drawn text.
			var red = 0;
			for (var y = box.Top; y < box.Bottom; y++)
				for (var x = box.Left; x < box.Right; x++)
					if (result.GetPixel(x, y).R > 200 && result.GetPixel(x, y).G < 60)
						red++;
			Assert.True(red > 10);
		}

		[Fact]
		public void TrialMessageIsCentred()
		{
			var box = Frames.ChangedArea(Frames.Create(200, 100, Color.Black), Caption(new TextLabelSettings { IsTrialMessage = true }));
			// Centred means the left and right margins differ by at most one pixel, and the box
			// must not start at the left edge.
			Assert.InRange(box.Left - (200 - box.Right), -1, 1);
			Assert.True(box.Left > 0);
		}

		[Fact]
		public void DisabledCaptionLeavesTheFrame()
		{
			var result = Caption(new TextLabelSettings { Enabled = false, X = 10, Y = 20 });
			Assert.Equal(Rectangle.Empty, Frames.ChangedArea(Frames.Create(200, 100, Color.Black), result));
		}
	}
}
