/*
 * Blends two transforms for animation. The position rows are interpolated linearly and the
 * rotations spherically through quaternions, then both are recombined into a new matrix.
 */
namespace LannoRia
{
    using DxLibDirect3D;

    internal class XMapAnimation
    {
        /// <summary>
        /// At t = 0 the result has Start's rotation and position, and at t = 1 it has End's. With
        /// Start at (0, 0, 0), End at (10, 0, 0) and t = 0.25, the position is (2.5, 0, 0). Start
        /// and End are altered during the call and restored before it returns. The caller owns the
        /// returned matrix and must dispose it.
        /// </summary>
        public static DxMatrix Animatrix(DxMatrix Start, DxMatrix End, float t)
        {
            DxVector3 vStartPos = new DxVector3(Start.M41, Start.M42, Start.M43);
            DxVector3 vEndPos = new DxVector3(End.M41, End.M42, End.M43);
            DxVector3 vBlendPos = new DxVector3();
            vBlendPos.Lerp(vStartPos.PtrOutVector, vEndPos.PtrOutVector, t);
            // The translation is cleared so only rotation feeds the quaternion conversion; the
            // callers' Start and End get their position back once the conversion is done.
            Start.M41 = 0f;
            Start.M42 = 0f;
            Start.M43 = 0f;
            End.M41 = 0f;
            End.M42 = 0f;
            End.M43 = 0f;
            DxQuaternion qStart = new DxQuaternion();
            qStart.RotationMatrix(Start.PtrOutMatrix);
            DxQuaternion qEnd = new DxQuaternion();
            qEnd.RotationMatrix(End.PtrOutMatrix);
            Start.M41 = vStartPos.X;
            Start.M42 = vStartPos.Y;
            Start.M43 = vStartPos.Z;
            End.M41 = vEndPos.X;
            End.M42 = vEndPos.Y;
            End.M43 = vEndPos.Z;
            DxQuaternion qBlend = new DxQuaternion();
            qBlend.Slerp(qStart.PtrOutQuaternion, qEnd.PtrOutQuaternion, t);
            DxMatrix matrix = new DxMatrix();
            matrix.RotationQuaternion(qBlend.PtrOutQuaternion);
            matrix.M41 = vBlendPos.X;
            matrix.M42 = vBlendPos.Y;
            matrix.M43 = vBlendPos.Z;
            qStart.Dispose();
            qEnd.Dispose();
            qBlend.Dispose();
            vStartPos.Dispose();
            vEndPos.Dispose();
            vBlendPos.Dispose();
            return matrix;
        }
    }
}
