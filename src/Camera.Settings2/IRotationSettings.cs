/*
 * Read-only rotation settings: whether to turn the frame, and by how many degrees.
 */
namespace Camera.Settings2
{
	public interface IRotationSettings
	{
		bool EnableRotation { get; }

		int RotationAngle { get; }
	}
}
