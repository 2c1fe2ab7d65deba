/*
 * Read-only date-time caption settings; Format is a DateTime format string, X and Y frame
 * percentages.
 */
using System.Drawing;

namespace Camera.Settings2
{
	public interface IDateTimeLabelSettings
	{
		bool Enabled { get; }

		string Format { get; }

		Color ForeColor { get; }

		Color BackColor { get; }

		int AlphaValue { get; }

		double FontSizeScalingFactor { get; }

		double X { get; }

		double Y { get; }
	}
}
