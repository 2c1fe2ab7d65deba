// Stand-in for ImageMagickNET's CompositeOperator, which no registry here serves: only the value
// that the frame filters use.
namespace ImageMagickNET
{
	public enum CompositeOperator
	{
		AtopCompositeOp
	}
}
