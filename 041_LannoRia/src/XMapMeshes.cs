/*
 * Wraps a single DirectX mesh for a map object, loaded from a .x file chosen by object type and
 * subtype. LoadMesh records the type and subtype and creates the mesh on the device passed to the
 * constructor; each type and subtype it lists maps to the same MapCommIcon.x file. SetupLights
 * configures device lighting with one directional light and an ambient colour, and Dispose
 * releases the mesh.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CommonLib;
using DxLibDirect3D;

namespace LannoRia
{
    public class XMapMeshes:IDisposable
    {
        const int DELAY = 300;
        DxDevice device = null;
        /// <summary>
        /// Public so callers can draw it directly; it stays null until LoadMesh runs.
        /// </summary>
        public DxMesh mesh = null;

        uint TickCount = 0;
        int delayCount = 1;
        int TexNum = 0;

        /// <summary>
        /// Set by LoadMesh to the type and subtype of its last call.
        /// </summary>
        public MAP_OBJECT_TYPE m_ObjectKind;
        public MAP_OBJECT_SUBTYPE m_ObjectSubKind;


        public XMapMeshes(DxDevice sendDevice)
        {
            this.device = sendDevice;
        }

        /// <summary>
        /// A type or subtype not listed below leaves strPath null, and that null is passed to
        /// DxMesh as is.
        /// </summary>
        public void LoadMesh(MAP_OBJECT_TYPE ObjectKinds, MAP_OBJECT_SUBTYPE ObjectSubKinds)
        {
            string strPath = null;

            m_ObjectKind = ObjectKinds;
            m_ObjectSubKind = ObjectSubKinds;

            switch (ObjectKinds)
            {
                case MAP_OBJECT_TYPE.ROI_COMMON:
                case MAP_OBJECT_TYPE.ROI_AOI:
                    if (ObjectSubKinds == MAP_OBJECT_SUBTYPE.COMMON_GLOBAL) strPath = Application.StartupPath + "\\MapRes\\MapCommIcon.x";
                    else if (ObjectSubKinds == MAP_OBJECT_SUBTYPE.COMMON_PRIVACY) strPath = Application.StartupPath + "\\MapRes\\MapCommIcon.x";
                    else if (ObjectSubKinds == MAP_OBJECT_SUBTYPE.COMMON_ACCSESSRIGHTS) strPath = Application.StartupPath + "\\MapRes\\MapCommIcon.x";
                    else if (ObjectSubKinds == MAP_OBJECT_SUBTYPE.COMMON_TAMPERING) strPath = Application.StartupPath + "\\MapRes\\MapCommIcon.x";
                    else if (ObjectSubKinds == MAP_OBJECT_SUBTYPE.COMMON_BLUR) strPath = Application.StartupPath + "\\MapRes\\MapCommIcon.x";
                    else if (ObjectSubKinds == MAP_OBJECT_SUBTYPE.COMMON_BLURINVERSE) strPath = Application.StartupPath + "\\MapRes\\MapCommIcon.x";
                    break;

                case MAP_OBJECT_TYPE.MPTZ:
                    if (ObjectSubKinds == MAP_OBJECT_SUBTYPE.MPTZ_PREVIEW) strPath = Application.StartupPath + "\\MapRes\\MapCommIcon.x";
                    else if (ObjectSubKinds == MAP_OBJECT_SUBTYPE.MPTZ_VERTEX) strPath = Application.StartupPath + "\\MapRes\\MapCommIcon.x";
                    else if (ObjectSubKinds == MAP_OBJECT_SUBTYPE.MPTZ_VIEW) strPath = Application.StartupPath + "\\MapRes\\MapCommIcon.x";
                    else if (ObjectSubKinds == MAP_OBJECT_SUBTYPE.MPTZ_ICON) strPath = Application.StartupPath + "\\MapRes\\MapCommIcon.x";
                    else if (ObjectSubKinds == MAP_OBJECT_SUBTYPE.MPTZ_CONE_ICON) strPath = Application.StartupPath + "\\MapRes\\MapCommIcon.x";
                    break;

                case MAP_OBJECT_TYPE.MSENSOR:
                    if (ObjectSubKinds == MAP_OBJECT_SUBTYPE.MSENSOR_COLOR) strPath = Application.StartupPath + "\\MapRes\\MapCommIcon.x";
                    else if (ObjectSubKinds == MAP_OBJECT_SUBTYPE.MSENSOR_VERTEX) strPath = Application.StartupPath + "\\MapRes\\MapCommIcon.x";
                    else if (ObjectSubKinds == MAP_OBJECT_SUBTYPE.MSENSOR_HEAD) strPath = Application.StartupPath + "\\MapRes\\MapCommIcon.x";
                    else if (ObjectSubKinds == MAP_OBJECT_SUBTYPE.MSENSOR_ICON) strPath = Application.StartupPath + "\\MapRes\\MapCommIcon.x";
                    break;

                case MAP_OBJECT_TYPE.MMEDIA:
                    strPath = Application.StartupPath + "\\MapRes\\MapCommIcon.x";
                    break;
                case MAP_OBJECT_TYPE.EVENT_NOTICE:
                    strPath = Application.StartupPath + "\\MapRes\\MapCommIcon.x";
                    break;
                case MAP_OBJECT_TYPE.MVOS:
                    strPath = Application.StartupPath + "\\MapRes\\MapCommIcon.x";
                    break;
                case MAP_OBJECT_TYPE.MVRUIS:
                    strPath = Application.StartupPath + "\\MapRes\\MapCommIcon.x";
                    break;
            }
            // MeshFlags.Managed places the mesh in Direct3D's managed pool, which keeps a
            // system-memory copy so the resource can be restored after device loss.
            mesh = new DxMesh(device.PtrOutDevice, strPath, MeshFlags.Managed);
        }

        /// <summary>
        /// Turns lighting on, sets light slot 0 to a white directional light pointing along (10000,
        /// 100, 10000), and enables it. It then sets the ambient render state to red 255, green 50,
        /// blue 50; the three-argument Color.FromArgb gives alpha 255.
        /// </summary>
        private void SetupLights()
        {
            device.SetRenderState(RenderStateType.Lighting, true);

            DxVector3 dxLightPos = new DxVector3();
            dxLightPos.X = 10000;
            dxLightPos.Y = 100;
            dxLightPos.Z = 10000;

            DxLight dxLight = new DxLight();
            dxLight.SetType(LightType.LightDirectional);
            dxLight.SetDiffuse(255, 255, 255, 255);
            dxLight.SetDirection(dxLightPos.PtrOutVector);

            device.SetLight(0, dxLight.PtrOutLight);
            device.LightEnable(0, true);

            device.SetRenderState(RenderStateType.Ambient, Color.FromArgb(255, 50, 50).ToArgb());

            // The vector and light wrappers are disposed once they have been passed to the device,
            // so they do not outlive this call.
            dxLightPos.Dispose();
            dxLight.Dispose();
        }

        /// <summary>
        /// Releases the mesh if LoadMesh created one; the field still holds its reference
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            if (mesh != null) mesh.Dispose();
        }
    }
}
