/*
 * Checks that a successor works on the frame its predecessor produced: after a 90-degree turn, a
 * mask covering the whole 40 by 30 frame must still lighten its centre.
 */
using System.Drawing;
using Example;
using Xunit;

namespace Tests
{
	public class ChainTests
	{
		[Fact]
		public void SuccessorGetsTheReplacedFrame()
		{
			var rotation = Frames.Factory.CreateRotationFilter(new RotationSettings { RotationAngle = 90 });
			var mask = new MotionDetectionSettings();
			mask.MaskAreaList.Add(new[] { new PointF(0, 0), new PointF(100, 0), new PointF(100, 100), new PointF(0, 100) });
			rotation.SetSuccessor(Frames.Factory.CreateMaskAreaFilter(mask, 1f, 1f));

			var result = Frames.Process(rotation, Frames.Create(40, 30, Color.Black));
			// Black lightened by the mask comes out as (135, 135, 135).
			Frames.AssertColor(Color.FromArgb(135, 135, 135), result.GetPixel(20, 15));
		}
	}
}
