/*
 * Read-only caption settings; text and colours come as RTF, X and Y as frame percentages.
 */
using System.Drawing;

namespace Camera.Settings2
{
	public interface ITextLabelSettings
	{
		bool Enabled { get; }

		string RtfString { get; }

		int AlphaValue { get; }

		Color BackColor { get; }

		double FontSizeScalingFactor { get; }

		bool IsTrialMessage { get; }

		double X { get; }

		double Y { get; }
	}
}
