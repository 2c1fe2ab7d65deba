/*
 * One colour that an image overlay shows as transparent, with its Intensity.
 */
using System.Drawing;

namespace Camera.Settings2
{
	public interface ITransparentColor
	{
		Color Color { get; }

		int Intensity { get; }
	}
}
