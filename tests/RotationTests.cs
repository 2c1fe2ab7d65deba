/*
 * Rotates a gray 40 by 30 frame whose top-left pixel is red and checks where that pixel ends up.
 */
using System.Drawing;
using Example;
using Xunit;

namespace Tests
{
	public class RotationTests
	{
		private static Bitmap MarkedFrame()
		{
			var frame = Frames.Create(40, 30, Color.Gray);
			frame.SetPixel(0, 0, Color.Red);
			return frame;
		}

		private static Bitmap Rotate(Bitmap frame, int angle, bool enabled = true)
		{
			var settings = new RotationSettings { EnableRotation = enabled, RotationAngle = angle };
			return Frames.Process(Frames.Factory.CreateRotationFilter(settings), frame);
		}

		[Fact]
		public void Rotation180FlipsTheFrame()
		{
			var result = Rotate(MarkedFrame(), 180);
			// Turning 180 degrees moves the red pixel to the opposite corner (39, 29).
			Frames.AssertColor(Color.Red, result.GetPixel(39, 29), 0);
			Frames.AssertColor(Color.Gray, result.GetPixel(0, 0), 0);
		}

		[Fact]
		public void Rotation90TurnsClockwiseAndKeepsTheSize()
		{
			var result = Rotate(MarkedFrame(), 90);
			Assert.Equal(new Size(40, 30), result.Size);
			// At 90 degrees the frame keeps 40 by 30 and the red pixel moves to the top-right
			// corner, a clockwise turn.
			Frames.AssertColor(Color.Red, result.GetPixel(39, 0), 0);
			Frames.AssertColor(Color.Gray, result.GetPixel(0, 0), 0);
			Frames.AssertColor(Color.Gray, result.GetPixel(39, 29), 0);
		}

		[Fact]
		public void DisabledRotationLeavesTheFrame()
		{
			var frame = MarkedFrame();
			Assert.Equal(Rectangle.Empty, Frames.ChangedArea(frame, Rotate(frame, 90, false)));
		}
	}
}
