namespace LannoRia
{
    using DxLibDirect3D;

    /// <summary>
    /// Blends between two camera poses.
    /// </summary>
    internal class XMapAnimation
    {
        /// <summary>
        /// Lerps the translation row and slerps the rotation separately, since lerping a rotation
        /// matrix directly would skew it; t=0 gives Start, t=1 gives End, t=0.5 the midpoint
        /// position and half-way rotation.
        /// </summary>
        public static DxMatrix Animatrix(DxMatrix Start, DxMatrix End, float t)
        {
            DxVector3 input = new DxVector3(Start.M41, Start.M42, Start.M43);
            DxVector3 vector2 = new DxVector3(End.M41, End.M42, End.M43);
            DxVector3 vector3 = new DxVector3();
            vector3.Lerp(input.PtrOutVector, vector2.PtrOutVector, t);
            // The translation is cleared so only rotation feeds the quaternion conversion; the
            // callers' Start and End get their position back once the conversion is done.
            Start.M41 = 0f;
            Start.M42 = 0f;
            Start.M43 = 0f;
            End.M41 = 0f;
            End.M42 = 0f;
            End.M43 = 0f;
            DxQuaternion quaternion = new DxQuaternion();
            quaternion.RotationMatrix(Start.PtrOutMatrix);
            DxQuaternion quaternion2 = new DxQuaternion();
            quaternion2.RotationMatrix(End.PtrOutMatrix);
            Start.M41 = input.X;
            Start.M42 = input.Y;
            Start.M43 = input.Z;
            End.M41 = vector2.X;
            End.M42 = vector2.Y;
            End.M43 = vector2.Z;
            DxQuaternion quaternion3 = new DxQuaternion();
            quaternion3.Slerp(quaternion.PtrOutQuaternion, quaternion2.PtrOutQuaternion, t);
            DxMatrix matrix = new DxMatrix();
            matrix.RotationQuaternion(quaternion3.PtrOutQuaternion);
            // The blended position is put back after building the rotation, which leaves the
            // fourth row with zero translation.
            matrix.M41 = vector3.X;
            matrix.M42 = vector3.Y;
            matrix.M43 = vector3.Z;
            quaternion.Dispose();
            quaternion2.Dispose();
            quaternion3.Dispose();
            input.Dispose();
            vector2.Dispose();
            vector3.Dispose();
            return matrix;
        }
    }
}
