namespace SchematicDrawing
{
	//This class is for convenience(adding 3 parameters in one). Used during drawing pipes.
	public class Node
	{
		/// <summary>
		/// X and Y give a grid point and Orient the direction a pipe takes from it.
		/// </summary>
		public int X;
		public int Y;
		public Orient Orient;

		public Node( int x, int y, Orient orient )
		{
			X = x;
			Y = y;
			Orient = orient;
		}
	}
}
