/*
 * Plain holder for three floats, horAngle, verAngle and zoomRatio, all zero by default.
 */
namespace CommonLib
{
	public class PTZInfo
	{
		public float			horAngle;
		public float			verAngle;
		public float			zoomRatio;

		public PTZInfo(){
		}
	}
}
