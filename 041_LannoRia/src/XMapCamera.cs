/*
 * Keeps a map-viewing camera's pitch, yaw and ground offset, and turns them into the Direct3D view
 * matrix each frame. Mouse drags, control inputs, loaded values and events change that state.
 * Render adds the per-frame control rates, then combines the rotations and offset with a fixed
 * look-down matrix built by SetView. It either sets the result directly or eases toward it while
 * the animation flag is set. After each view update it derives billboard matrices from the new
 * view and the recovered eye position, then asks the parent MapTile to refresh tile and object
 * billboards.
 */
using System;
using System.Windows.Forms;
using DxLibDirect3D;

namespace LannoRia
{
    public class XMapCamera : IDisposable
    {
        //カメラの目線は地面から100単位の高さにある決め打ちとする
        private const float CAMERA_Y = 100.0f;

        /// <summary>
        /// Distance in front of the eye, along the view direction, at which Calc_Billboard places
        /// Bill_Camera_Dist; also the base that m_fBillDist scales.
        /// </summary>
        private const int CAMERA_TILE_DIST = 44;

		private static float MAX_ANGLE_X = 1.25f;
		private static float LOW_ANGLE_X = 0.001f; //0でもいいかもしれないが、描画不良の原因になるため充分に小さい値を使用する
		/// <summary>
		/// Bound on each ground offset axis when moving by mouse; the lower bound is written as the
		/// literal -1500.
		/// </summary>
		private static float MAX_MOVE = 1500.0f;
		/// <summary>
		/// Mouse pixels per radian of rotation: a 30-pixel drag turns the camera by 0.1.
		/// </summary>
		private static float ANGLE_RATE = 300.0f;
		private static float MOVE_RATE = 1.2f;
		public XMapCamera(DxDevice send_device, MapTile sendParent)
		{
			m_Device = send_device;
			m_Parent = sendParent;

			// CameraInit sets the flag false before calling SetView, so Camera_world is built
			// here.
			InitCamera(false);
			m_bAniStart = false;
		}

		public bool bAnistart
		{
			get { return m_bAniStart; }
		}

		public void Dispose ()
		{
			m_Eye.Dispose();
			m_LookAt.Dispose();
			m_Up.Dispose();
			Camera_world.Dispose();
			Bill_Angle.Dispose();
			Bill_Scale.Dispose();
			Bill_Camera_Dist.Dispose();
			Bill_Camera_Dist2.Dispose();
		}

		// カメラ初期化
		public void InitCamera(bool bUseAni)
		{
			CameraInit(bUseAni);
		}

		//カメラモードをセットする
		public void SetViewMode(bool bUseAni)
		{
			ResetAngle(bUseAni);
		}

		//カメラのポジションと向きを初期化する
		public void CameraInit(bool bAni)
		{
			// Pitch starts at the small floor, not zero, and both offsets are cleared.
			m_fAngleX = LOW_ANGLE_X;
			m_fAngleY = 0;
			m_fMoveX = 0;
			m_fMoveZ = 0;
			m_bAniStart = bAni;

			DxVector3 eye = new DxVector3(0.0f, 100.0f, 0.0f);             //視点の位置
			DxVector3 lookat = new DxVector3(0.0f, 0.0f, 0.0f);            //注視点（空中のある点を指す）
			DxVector3 up = new DxVector3(0.0f, 0.0f, 1.0f);                //視点の上方向ベクトル

			// The eye sits 100 units above the origin looking straight down, with +Z as up.
			// Because the flag is set just above, CameraInit(true) skips this rebuild and only
			// eases toward a view made from the existing Camera_world.
			SetView(eye, lookat, up, bAni);

			eye.Dispose();
			lookat.Dispose();
			up.Dispose();
		}

		public void ResetAngle(bool bAni)
		{
			m_fAngleX = LOW_ANGLE_X;
			m_fAngleY = 0.0f;

			// Pushes the reset angles to the map plane so it matches the camera.
			if (m_Parent != null)
			{
				m_Parent.m_plMapPlane.fMapAngleY = m_fAngleY;
				m_Parent.m_plMapPlane.fMapAngleX = m_fAngleX;
			}

			m_bAniStart = bAni;
		}

		public void ResetPosition(bool bAni)
		{
			m_fMoveX = 0.0f;
			m_fMoveZ = 0.0f;

			m_bAniStart = bAni;
		}

		public void ResetCtrlValue()
		{
			// Stops the per-frame drift that Render applies, then syncs the plane with the
			// accumulated position and yaw.
			m_fMoveCtrlValX = 0.0f;
			m_fMoveCtrlValZ = 0.0f;
			m_fAngleCtrlValY = 0.0f;
			if (m_Parent.m_plMapPlane != null)
			{
				m_Parent.m_plMapPlane.fMapPosX = m_fMoveX;
				m_Parent.m_plMapPlane.fMapPosY = m_fMoveZ;
				m_Parent.m_plMapPlane.fMapAngleY = m_fAngleY;
			}
		}

		// カメラ位置移動
		public void Render()
		{
			// Control rates are added every frame until cleared; a value of 2 moves 2 units per
			// Render. No ±1500 clamp is applied here.
			m_fMoveX += m_fMoveCtrlValX;
			m_fMoveZ += m_fMoveCtrlValZ;
			if ( m_fAngleCtrlValY != 0.0f )
			{
				m_fAngleY += m_fAngleCtrlValY;

				if (m_Parent.m_plMapPlane != null)
				{
					m_Parent.m_plMapPlane.fMapAngleY = m_fAngleY;
				}
			}

			DxMatrix rot_x_matrix = new DxMatrix ();
			rot_x_matrix.RotationX (m_fAngleX);


			DxMatrix rot_y_matrix = new DxMatrix ();
			rot_y_matrix.RotationY (m_fAngleY);

			DxMatrix translate_dist = new DxMatrix ();
			translate_dist.Translation (m_fMoveX, 0, m_fMoveZ);

			DxMatrix camera_matrix = new DxMatrix ();
			// Rebuilt each frame from the angles and offset, combined with Camera_world in this
			// order; Camera_world itself is not changed here.
			camera_matrix.Multiply (rot_x_matrix.PtrOutMatrix,Camera_world.PtrOutMatrix);
			camera_matrix.Multiply (rot_y_matrix.PtrOutMatrix, camera_matrix.PtrOutMatrix);
			camera_matrix.Multiply (translate_dist.PtrOutMatrix, camera_matrix.PtrOutMatrix); 

			// Blends from the view currently on the device toward the target. time steps by 0.05
			// per frame, so the blend ends after roughly twenty frames; then time resets and input
			// is accepted again.
			if (m_bAniStart)
			{
				DxMatrix now_camera = new DxMatrix ();
				m_Device.GetDeviceViewMatrix(now_camera.PtrOutMatrix);

				DxMatrix mtx_ani = XMapAnimation.Animatrix (now_camera, camera_matrix, time);
				m_Device.SetDeviceViewMatrix(mtx_ani.PtrOutMatrix);

				if (time >= 1)
				{
					time = 0;
					m_bAniStart = false;
				}
				else
				{
					time += 0.05f;
				}
				
				mtx_ani.Dispose ();
				now_camera.Dispose ();
			} 
			else
			{
				m_Device.SetDeviceViewMatrix(camera_matrix.PtrOutMatrix);
			}
			rot_x_matrix.Dispose ();
			rot_y_matrix.Dispose ();
			translate_dist.Dispose ();
			camera_matrix.Dispose ();

			// Both read the view matrix just set on the device, so they must follow it.
			Calc_Billboard();
			Calc_MapCenterMoveDist();
		}

		//カメラの向きと下方向を指定する
		public void SetView(DxVector3 pvEye, DxVector3 pvLookat, DxVector3 pvUp, bool EnableAni)
		{
			// Ignored mid-animation. Otherwise copies the vectors into the fields, rebuilds the
			// left-handed look-at base, and sets the animation flag as requested.
			if (!m_bAniStart)
			{
				m_Eye.X = pvEye.X;
				m_Eye.Y = pvEye.Y;
				m_Eye.Z = pvEye.Z;

				m_LookAt.X = pvLookat.X;
				m_LookAt.Y = pvLookat.Y;
				m_LookAt.Z = pvLookat.Z;

				m_Up.X = pvUp.X;
				m_Up.Y = pvUp.Y;
				m_Up.Z = pvUp.Z;

				Camera_world.LookAtLH(m_Eye.PtrOutVector, m_LookAt.PtrOutVector, m_Up.PtrOutVector);
				m_bAniStart = EnableAni;
			}
		}

		public void Camera_rotate_byMouse(int mouse_x, int mouse_y)
		{
			if(m_bAniStart) return;

			// A zero in either stored coordinate means no prior sample, so this call only records
			// the point; a real cursor position at zero on either axis is handled the same way.
			if (mouse_x_old == 0 || mouse_y_old == 0) {
				mouse_x_old = mouse_x;
				mouse_y_old = mouse_y;
				return;
			}

			// Dragging up raises pitch. The remainder keeps it under 3.14, and the clamp then
			// holds it in [0.001, 1.25]. Yaw has no limit.
			m_fAngleX += (float)(mouse_y_old - mouse_y) / XMapCamera.ANGLE_RATE;
			m_fAngleX %= 3.14f;
			if ( m_fAngleX < LOW_ANGLE_X )
			{
				m_fAngleX = LOW_ANGLE_X;
			}else if (m_fAngleX > XMapCamera.MAX_ANGLE_X)
			{
				m_fAngleX = XMapCamera.MAX_ANGLE_X;
			}

			m_fAngleY += (float)(mouse_x_old - mouse_x) / XMapCamera.ANGLE_RATE;
			mouse_x_old = mouse_x; mouse_y_old = mouse_y;
			if (m_Parent.m_plMapPlane != null)
			{
				m_Parent.m_plMapPlane.fMapAngleY = m_fAngleY;
				m_Parent.m_plMapPlane.fMapAngleX = m_fAngleX;
			}
		}

		public void Camera_rotate_byControl( float RotateY)
		{
			if(m_bAniStart) return;

			// Stored as a per-frame rate that Render keeps adding until ResetCtrlValue clears it.
			m_fAngleCtrlValY = RotateY;
		}

		public void Camera_Rotate_byLoading(float RotateX, float RotateY)
		{
			if(m_bAniStart) return;

			// Written directly, without the pitch clamp and without updating the map plane.
			m_fAngleX = RotateX;
			m_fAngleY = RotateY;
		}

		public void Camera_move_byMouse(int mouse_x, int mouse_y)
		{
			if(m_bAniStart) return;

			if (mouse_x_old == 0 || mouse_y_old == 0) {
				mouse_x_old = mouse_x;
				mouse_y_old = mouse_y;
				return;
			}

			DxVector3 dV1 = new DxVector3 ();
			DxVector3 dV2 = new DxVector3 ();

			// The ground points under the old and new cursor give only the direction of motion:
			// the signs of these quotients decide the signs applied below.
			dV1 = m_Parent.GetClickedPosition(mouse_x_old, mouse_y_old);
			dV2 = m_Parent.GetClickedPosition(mouse_x, mouse_y);
			float sendmovex = (float)(dV1.X - dV2.X) / -XMapCamera.MOVE_RATE;
			float sendmovez = (float)(dV1.Z - dV2.Z) / -XMapCamera.MOVE_RATE;

			DxMatrix trans_old = new DxMatrix ();
			DxMatrix trans_new = new DxMatrix ();
			DxMatrix rot_mtx = new DxMatrix ();

			// The step size comes from the screen-pixel delta rotated by the current yaw; M41 and
			// M43 hold the rotated x and z.
			trans_old.Translation((float)mouse_x_old, 0, (float)mouse_y_old);
			trans_new.Translation((float)mouse_x, 0, (float)mouse_y);
			rot_mtx.RotationY(m_fAngleY);

			trans_old.Multiply(trans_old.PtrOutMatrix, rot_mtx.PtrOutMatrix);
			trans_new.Multiply(trans_new.PtrOutMatrix, rot_mtx.PtrOutMatrix);

			float rotx = Math.Abs(trans_old.M41 - trans_new.M41);
			float roty = Math.Abs(trans_old.M43 - trans_new.M43);

			if (sendmovex < 0) rotx *= -1;
			if (sendmovez < 0) roty *= -1;

			// Scaled by screen size: on a 1500-pixel-wide device, a rotated delta of 10 pixels
			// adds 10 × 0.1 = 1 unit.
			m_fMoveX += (float)rotx * (150.0f / m_Device.nWidth);
			m_fMoveZ += (float)roty * (150.0f / m_Device.nHeight);

			if (m_fMoveX > XMapCamera.MAX_MOVE) {
				m_fMoveX = XMapCamera.MAX_MOVE;
			} else if (m_fMoveX < -1500.0f) {
				m_fMoveX = -1500.0f;
			}

			if (m_fMoveZ > XMapCamera.MAX_MOVE) {
				m_fMoveZ = XMapCamera.MAX_MOVE;
			} else if (m_fMoveZ < -1500.0f) {
				m_fMoveZ = -1500.0f;
			}

			mouse_x_old = mouse_x;
			mouse_y_old = mouse_y;

			if (m_Parent.m_plMapPlane != null)
			{
				m_Parent.m_plMapPlane.fMapPosX = m_fMoveX;
				m_Parent.m_plMapPlane.fMapPosY = m_fMoveZ;
			}
			dV1.Dispose();
			dV2.Dispose ();
			trans_old.Dispose ();
			trans_new.Dispose ();
			rot_mtx.Dispose ();
		}

		public void Camera_move_byControl(float x, float z)
		{
			if(m_bAniStart) return;
			m_fMoveCtrlValX = x;
			m_fMoveCtrlValZ = z;
		}

		public void Camera_move_byLoading(float x, float z)
		{
			if(m_bAniStart) return;

			m_fMoveX = x;
			m_fMoveZ = z;
		}

		public void Camera_move_byEvent(float x, float z)
		{
			// Not blocked by a running animation; it starts one toward the negated point, which
			// Render then eases to.
			m_bAniStart = true;
			m_fMoveX = -x;
			m_fMoveZ = -z;
		}

		private System.Drawing.Point GetMapCenterPoint()
		{
			// Projects the world origin through view and projection, then maps normalized
			// coordinates to viewport pixels: x = W(ndcX+1)/2 + X and y = H(1−ndcY)/2 + Y. So ndc
			// (0,0) lands at the viewport centre.
			DxVector3 centerVector = new DxVector3(0, 0, 0);

			DxMatrix ViewMatrix = new DxMatrix ();
			m_Device .GetDeviceViewMatrix (ViewMatrix.PtrOutMatrix);

			DxMatrix ProjMatrix = new DxMatrix ();
			m_Device .GetDeviceProjMatrix (ProjMatrix.PtrOutMatrix);

			DxMatrix comMatrix = new DxMatrix ();
			comMatrix.Multiply (ViewMatrix.PtrOutMatrix, ProjMatrix.PtrOutMatrix);
			 
			DxVector3 dV = new DxVector3 ();
			dV.TransformCoordinate (centerVector.PtrOutVector, comMatrix.PtrOutMatrix);

			dV.X += 1.0f;
			dV.Y += 1.0f;

			DxViewport viewport = new DxViewport ();
			m_Device.GetViewport (viewport.PtrOutViewport);

			dV.X = (viewport.Width * dV.X) / 2 + viewport.X;
			dV.Y = (viewport.Height * (2 - dV.Y)) / 2 + viewport.Y;

			System.Drawing.Point resultPos = new System.Drawing.Point ((int)dV.X, (int)dV.Y);
			ViewMatrix.Dispose ();
			ProjMatrix.Dispose ();
			comMatrix.Dispose ();
			viewport.Dispose ();
			centerVector.Dispose ();
			dV.Dispose ();

			return resultPos;
		}

		/// <summary>
		/// マップ全体を見たときのマップ中心の移動量を計算する
		/// </summary>
		public void Calc_MapCenterMoveDist()
		{
			m_Parent.RequestTileBillboard();
		}

		/// <summary>
		/// ビルボードマトリックスを計算する
		/// </summary>
		public void Calc_Billboard()
		{
			DxMatrix mtx = new DxMatrix ();
			m_Device.GetDeviceViewMatrix (mtx.PtrOutMatrix);
			// Inverting the view and zeroing the translation row leaves only the rotation, which
			// turns a quad to face the camera.
			Bill_Angle.Inverse(0.0f, mtx.PtrOutMatrix);
			Bill_Angle.M41 = 0.0f;
			Bill_Angle.M42 = 0.0f;
			Bill_Angle.M43 = 0.0f;
			Bill_Angle.M44 = 1.0f;

			DxMatrix mtxViewLte2 = new DxMatrix ();
			m_Device.GetDeviceViewMatrix (mtxViewLte2.PtrOutMatrix);

			DxVector3 v = Calc_Eye ();

			// The third column of the view matrix is the camera's forward axis in world space.
			DxVector3 vec = new DxVector3 (mtxViewLte2.M13, mtxViewLte2.M23, mtxViewLte2.M33);
			DxVector3 n_vec = new DxVector3 ();
			n_vec.Normalize (vec.PtrOutVector);

			DxVector3 dist1 = new DxVector3 ();
			DxVector3 dist2 = new DxVector3 ();
			dist1.Multipy (n_vec.PtrOutVector, XMapCamera.CAMERA_TILE_DIST);
			dist2.Plus (v.PtrOutVector, dist1.PtrOutVector);
			Bill_Camera_Dist.Translation (dist2.X, dist2.Y, dist2.Z);

			// Scales the tile distance by (projection distance + eye height) / eye height: with
			// m_fProjection_dist at 50, 44 × 150 / 100 = 66.
			m_fBillDist = XMapCamera.CAMERA_TILE_DIST * (m_fProjection_dist + XMapCamera.CAMERA_Y) / XMapCamera.CAMERA_Y;
			dist1.Multipy (n_vec.PtrOutVector, m_fBillDist);
			dist2.Plus (v.PtrOutVector, dist1.PtrOutVector);
			Bill_Camera_Dist2.Translation (dist2.X, dist2.Y, dist2.Z);

			Bill_Scale.Scaling (0.1f, 0.1f, 0.1f);

			// Called after all four billboard matrices are updated, so the parent reads current
			// values.
			m_Parent.RequestObjectBillboard();

			mtx.Dispose ();
			mtxViewLte2.Dispose ();
			v.Dispose ();
			vec.Dispose ();
			n_vec.Dispose ();
			dist1.Dispose ();
			dist2.Dispose ();
		}

		//===========================================================================
		// 逆行列を求める際の行列式を計算する
		double get_det(double[] a)
		{
			// 行列 a は３×３行列とし、行列 a の行列式を計算する
			// det計算式 = a[0]・(a[4]a[8] - a[5]a[7]) - a[1]・(a[3]a[8] - a[5]a[6]) + a[2]・(a[3]a[7] - a[4]a[6])
			double det = a[0] * (a[4] * a[8] - a[5] * a[7])
			           - a[1] * (a[3] * a[8] - a[5] * a[6])
			           + a[2] * (a[3] * a[7] - a[4] * a[6]);
		
			return det;
		}

		//===========================================================================
		// カメラの高さを計算する
		public DxVector3 Calc_Eye()
		{
			//行列A

			double[] A = new double[9];			
			// 逆行列を計算するための行列群
			double[] B = new double[9];
			double[] V = new double[3];
			double[] V2 = new double[3];
			double determinant;
			DxMatrix mtx = new DxMatrix ();
			
			m_Device.GetDeviceViewMatrix (mtx.PtrOutMatrix);

			// A is the transpose of the view's rotation part. Solving A·e = −t with Cramer's rule
			// gives the eye position e, the world point the view maps to the origin. With zero
			// angles and offsets the view equals Camera_world, and the result is (0, 100, 0).
			A[0] = mtx.M11;
			A[1] = mtx.M21;
			A[2] = mtx.M31;
			A[3] = mtx.M12;
			A[4] = mtx.M22;
			A[5] = mtx.M32;
			A[6] = mtx.M13;
			A[7] = mtx.M23;
			A[8] = mtx.M33;

			//	逆行列の右側にかけるべく、カンマをひっくり返して負の数をかける  
			V[0] = -mtx.M41;
			V[1] = -mtx.M42;
			V[2] = -mtx.M43;
	
			//	行列 A を使って行列式を計算する 
			determinant = get_det(A);
				
			//	x の値計算	

			//逆行列の右側にかけるa,b,cの数値を入れる
			for (int i=0; i<9;i++) {
				B[i] = A[i];
			}
			// Each unknown replaces one column of A with V: column 0 for x, 1 for y and 2 for z. B
			// is restored from A before each replacement.
			B[0] = V[0];
			B[3] = V[1];
			B[6] = V[2];
	
			//xの値
			V2[0] =get_det(B) / determinant;

			//	ｙ（２０６）の値計算
	
			//206の計算で、逆行列の左にかける数値をクリアーしなくてはならないのでBはー１するが、ここではＢをクリア
			for (int i=0; i<9;i++) {
				B[i] = A[i];
			}
		
			//206行列
			B[1] =V[0];
			B[4] =V[1];
			B[7] =V[2];

			//206行列の値
			V2[1] =get_det(B) / determinant;	

			//	 ｚ（２１４）の値計算

			for(int k=0; k<9; k++){
				B[k] =A[k];
			}

			//最後の行列
			B[2] =V[0];
			B[5] =V[1];
			B[8] =	V[2];

			//最後の行列の値
			V2[2] =get_det(B)	/ determinant;

			mtx.Dispose ();

			// A zero determinant is not checked; double division then gives infinities or NaN
			// rather than throwing.
			return new DxVector3((float)V2[0], (float)V2[1], (float)V2[2]);
		}

		//更新デバイスを入れ直す
		public void RestoreCamera(ref DxDevice send_device)
		{
			// Later matrix reads and writes go to the new device; all camera state is kept.
			m_Device = send_device;
		}


		private DxDevice m_Device;
		private MapTile m_Parent;

		/// <summary>
		/// Blend factor for the eased view, running from 0 to 1.
		/// </summary>
		private float time = 0.0f;
		/// <summary>
		/// While true, mouse, control and loading input and SetView are ignored; Render clears it
		/// when the blend ends.
		/// </summary>
		private bool m_bAniStart;

		public DxVector3 m_Eye = new DxVector3();
		public DxVector3 m_LookAt = new DxVector3();
		public DxVector3 m_Up = new DxVector3();

		private DxMatrix Camera_world = new DxMatrix();

		public DxMatrix Bill_Angle = new DxMatrix();
		public DxMatrix Bill_Scale = new DxMatrix();
		public DxMatrix Bill_Camera_Dist = new DxMatrix();
		public DxMatrix Bill_Camera_Dist2 = new DxMatrix();

		/// <summary>
		/// Previous cursor sample, shared by rotate and move drags; zero means none.
		/// </summary>
		public int mouse_x_old;
		public int mouse_y_old;
		public float m_fBillDist;
		/// <summary>
		/// Read by Calc_Billboard to scale m_fBillDist; never assigned here.
		/// </summary>
		public float m_fProjection_dist;

		private float m_fMoveX;
		private float m_fMoveZ;

		/// <summary>
		/// Per-frame offset and yaw rates that Render adds.
		/// </summary>
		private float m_fMoveCtrlValX;
		private float m_fMoveCtrlValZ;

		private float m_fAngleX;					//カメラ角度X
		private float m_fAngleY;					//カメラ角度Y

		private float m_fAngleCtrlValY;
	}
}
