/*
 * Declares shared enums for shapes, quadrants, channel choice, rank operations, wave direction and
 * edge mode, plus a struct of RGB sums with a count.
 */
namespace PreviewCreator
{
	public enum PatternShape
	{
		Brick,
		Diamond,
		Hexagon,
		Circle
	};

	public enum QuadPosition
	{
		qpUpperLeft, qpUpperRight, qpLowerLeft, qpLowerRight
	};

	public enum RGBSelection
	{
		all,red,green,blue
	};

	public struct pixelinfo
	{
		public int r; public int g; public int b;
	    public int count; 
	};

	public enum RankOp
	{
		Max, Mid, Min
	};

	public enum WaveMode
	{
		wmHorizontal,wmVertical,wmBoth
	};

	public enum eEdge
	{
		Edge2, Edge3
	};

	public enum eRGB
	{
		/// <summary>
		/// Declared order sets the values b=0, g=1, r=2, a=3.
		/// </summary>
		b, g, r, a
	};
}
