/*
 * Declares a factory that builds frame filters from camera settings objects, with two image
 * overlay variants and a mask area filter taking separate horizontal and vertical scale factors.
 */
using Camera.Settings2;

namespace FrameProcessor
{
	public interface IFrameFilterFactory
	{
		IFrameFilter CreateRotationFilter(IRotationSettings rotationSettings);

		IFrameFilter CreateTextOverlayFilter(ITextLabelSettings textLabel);

		IFrameFilter CreateImageOverlayFilterUsingImageMagick(IImageLabelSettings IImageLabelSettings);

		IFrameFilter CreateImageOverlayFilterUsingDrawImage(IImageLabelSettings IImageLabelSettings);

		IFrameFilter CreateDateTimeOverlayFilter(IDateTimeLabelSettings dateTimeLabel);

		IFrameFilter CreateMaskAreaFilter(IMotionDetectionSettings motionSettings, float scaleFactorX, float scaleFactorY);
	}
}
