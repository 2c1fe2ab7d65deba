/*
 * Read-only mask settings: polygons in MaskAreaList, lightened inside, or outside when
 * IsToInvertMask is set.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Camera.Settings2
{
	public interface IMotionDetectionSettings
	{
		bool EnableMaskArea { get; }

		bool ShowMaskAreaOnCameraPreview { get; }

		bool IsToInvertMask { get; }

		IList<PointF[]> MaskAreaList { get; }
	}
}
