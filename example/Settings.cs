// The settings that a camera program hands to the factory, as plain classes; the tests use them
// too.
using System.Collections.Generic;
using System.Drawing;
using Camera.Settings2;

namespace Example
{
	public class RotationSettings : IRotationSettings
	{
		/// <summary>
		/// Defaults to true, so setting only RotationAngle, as Program and the tests do, turns the
		/// frame.
		/// </summary>
		public bool EnableRotation { get; set; } = true;

		public int RotationAngle { get; set; }
	}

	public class TextLabelSettings : ITextLabelSettings
	{
		public bool Enabled { get; set; } = true;

		public string RtfString { get; set; }

		/// <summary>
		/// Defaults to 255, an opaque background, unless a caller sets it lower.
		/// </summary>
		public int AlphaValue { get; set; } = 255;

		public Color BackColor { get; set; }

		public double FontSizeScalingFactor { get; set; }

		public bool IsTrialMessage { get; set; }

		/// <summary>
		/// The tests place a caption with X 10 and Y 20 at pixel (20, 20) on a 200 by 100 frame, so
		/// both are percentages.
		/// </summary>
		public double X { get; set; }

		public double Y { get; set; }
	}

	public class DateTimeLabelSettings : IDateTimeLabelSettings
	{
		public bool Enabled { get; set; } = true;

		public string Format { get; set; }

		public Color ForeColor { get; set; }

		public Color BackColor { get; set; }

		public int AlphaValue { get; set; } = 255;

		public double FontSizeScalingFactor { get; set; }

		public double X { get; set; }

		public double Y { get; set; }
	}

	public class ImageLabelSettings : IImageLabelSettings
	{
		public bool Enabled { get; set; } = true;

		public Image Image { get; set; }

		public string FileName { get; set; }

		public bool EnableRotation { get; set; }

		public float RotationAngle { get; set; }

		public bool EnableTransparency { get; set; }

		public int AlfaValue { get; set; }

		/// <summary>
		/// Created here so a collection initialiser, as in Program, can add colours without
		/// assigning a list.
		/// </summary>
		public IList<ITransparentColor> TransparentColors { get; set; } = new List<ITransparentColor>();
	}

	public class TransparentColor : ITransparentColor
	{
		public Color Color { get; set; }

		public int Intensity { get; set; }
	}

	public class MotionDetectionSettings : IMotionDetectionSettings
	{
		/// <summary>
		/// Both switches default to true; the tests show that turning ShowMaskAreaOnCameraPreview
		/// off leaves the frame untouched.
		/// </summary>
		public bool EnableMaskArea { get; set; } = true;

		public bool ShowMaskAreaOnCameraPreview { get; set; } = true;

		public bool IsToInvertMask { get; set; }

		/// <summary>
		/// Created here so callers can add polygons straight away.
		/// </summary>
		public IList<PointF[]> MaskAreaList { get; set; } = new List<PointF[]>();
	}
}
