/*
 * Builds the concrete filters behind IFrameFilterFactory: each Create method makes a new filter,
 * hands it the caller's settings object and returns it with no successor, so the caller links
 * filters with SetSuccessor. Both image-overlay methods share one private helper and differ only
 * in the flag they pass.
 */
using Camera.Settings2;
using DateTimeLabels;
using ImageLabels;
using MotionMasks;
using Rotation;
using TextLabels;

namespace FrameProcessor
{
	/// <summary>
	/// Creates each filter and hands it the caller's settings.
	/// </summary>
	public sealed class FrameFilterFactory : IFrameFilterFactory
	{
		public IFrameFilter CreateRotationFilter(IRotationSettings rotationSettings)
		{
			var filter = new RotationFilter();
			filter.UpdateSettings(rotationSettings);
			return filter;
		}

		public IFrameFilter CreateTextOverlayFilter(ITextLabelSettings textLabel)
		{
			var filter = new TextLabelFilter();
			filter.UpdateSettings(textLabel);
			return filter;
		}

		public IFrameFilter CreateImageOverlayFilterUsingImageMagick(IImageLabelSettings IImageLabelSettings)
		{
			return CreateImageOverlayFilter(IImageLabelSettings, true);
		}

		public IFrameFilter CreateImageOverlayFilterUsingDrawImage(IImageLabelSettings IImageLabelSettings)
		{
			return CreateImageOverlayFilter(IImageLabelSettings, false);
		}

		public IFrameFilter CreateDateTimeOverlayFilter(IDateTimeLabelSettings dateTimeLabel)
		{
			var filter = new DateTimeLabelFilter();
			filter.UpdateSettings(dateTimeLabel);
			return filter;
		}

		public IFrameFilter CreateMaskAreaFilter(IMotionDetectionSettings motionSettings, float scaleFactorX, float scaleFactorY)
		{
			var filter = new MaskAreaFilter();
			filter.UpdateSettings(motionSettings);
			// The mask polygons are scaled by these factors; with 2 the square (10, 10) to (50,
			// 50) covers (20, 20) to (100, 100) in the tests.
			filter.SetScaleX(scaleFactorX);
			filter.SetScaleY(scaleFactorY);
			return filter;
		}

		private static IFrameFilter CreateImageOverlayFilter(IImageLabelSettings settings, bool useImageMagick)
		{
			// The flag selects which compositing path the overlay filter uses.
			var filter = new ImageLabelFilter(useImageMagick);
			filter.ApplySettings(settings);
			return filter;
		}
	}
}
