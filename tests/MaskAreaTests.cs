/*
 * Masks the square (10, 10) to (50, 50) on a black 100 by 100 frame and samples one pixel inside
 * and one outside to check lightening, inversion, the preview switch and scaling.
 */
using System.Drawing;
using Example;
using Xunit;

namespace Tests
{
	public class MaskAreaTests
	{
		/// <summary>
		/// The colour black becomes under the mask.
		/// </summary>
		private static readonly Color Lightened = Color.FromArgb(135, 135, 135);

		private static Bitmap Mask(MotionDetectionSettings settings, float scale = 1f)
		{
			// Adds the square to the settings passed in, so each test passes a fresh settings
			// object.
			settings.MaskAreaList.Add(new[] { new PointF(10, 10), new PointF(50, 10), new PointF(50, 50), new PointF(10, 50) });
			var filter = Frames.Factory.CreateMaskAreaFilter(settings, scale, scale);
			return Frames.Process(filter, Frames.Create(100, 100, Color.Black));
		}

		[Fact]
		public void InsideThePolygonIsLightened()
		{
			var result = Mask(new MotionDetectionSettings());
			Frames.AssertColor(Lightened, result.GetPixel(30, 30));
			Frames.AssertColor(Color.Black, result.GetPixel(70, 70), 0);
		}

		[Fact]
		public void InvertedMaskLightensOutside()
		{
			var result = Mask(new MotionDetectionSettings { IsToInvertMask = true });
			Frames.AssertColor(Color.Black, result.GetPixel(30, 30), 0);
			Frames.AssertColor(Lightened, result.GetPixel(70, 70));
		}

		[Fact]
		public void MaskHiddenOnPreviewLeavesTheFrame()
		{
			var result = Mask(new MotionDetectionSettings { ShowMaskAreaOnCameraPreview = false });
			Assert.Equal(Rectangle.Empty, Frames.ChangedArea(Frames.Create(100, 100, Color.Black), result));
		}

		[Fact]
		public void ScaleFactorsScaleThePolygon()
		{
			// With scale 2 the square spans (20, 20) to (100, 100): (15, 15) falls outside, (70,
			// 70) inside.
			var result = Mask(new MotionDetectionSettings(), 2f);
			Frames.AssertColor(Color.Black, result.GetPixel(15, 15), 0);
			Frames.AssertColor(Lightened, result.GetPixel(70, 70));
		}
	}
}
