/*
 * Read-only image overlay settings: the overlay comes as a loaded Image or a FileName, with
 * optional rotation, blending and transparent colours.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Camera.Settings2
{
	public interface IImageLabelSettings
	{
		bool Enabled { get; }

		Image Image { get; }

		string FileName { get; }

		bool EnableRotation { get; }

		float RotationAngle { get; }

		bool EnableTransparency { get; }

		int AlfaValue { get; }

		IList<ITransparentColor> TransparentColors { get; }
	}
}
