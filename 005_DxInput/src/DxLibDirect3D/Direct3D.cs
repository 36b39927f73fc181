using System.Drawing.Imaging;

namespace DxLibDirect3D
{
	/// <summary>
	/// Fields are declared in position-then-texture order; these are classes, not structs, so the
	/// order only matters if the values are copied out field by field.
	/// </summary>
	public class POSITIONEDTEXTURED 
	{
		public float X;
		public float Y;
		public float Z; 
		public float Tu;
		public float Tv;
	} // End of POSITIONTEXTURED structure

	public class POSITIONEDTEXTUREDNORMALED
	{
		public float x; 
		public float y; 
		public float z;
		public float nx;
		public float ny;
		public float nz;
		public float Tu;
		public float Tv;
	} // end of POSITIONTEXTUREDNORMALED structure
	
	public class POSITIONEDCOLORED 
	{
		public float X;
		public float Y;
		public float Z;
		public uint color;
	} // end of POSITIONCOLORED structure
	
	/// <summary>
	/// Three 16-bit indices, one triangle, so a vertex buffer drawn with it can hold at most 65536
	/// vertices.
	/// </summary>
	public class MYINDEX
	{
		public ushort _0;
		public ushort _1;
		public ushort _2;
	} // end of MYINDEX structure
}
