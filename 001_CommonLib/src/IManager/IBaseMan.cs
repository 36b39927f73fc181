using System;
using System.Collections.Generic;

namespace CommonLib.IManager
{
    #region Callback Delegate

    /// <summary>
    /// Callbacks return Int32 following the same convention as IBaseMan: 0 on success, a negative
    /// error code on failure.
    /// </summary>
    public delegate Int32 DeleOnMedia(MediaObj MedObj);
    public delegate Int32 DeleRequest(ref RequestObj ReqObj);
    public delegate Int32 DeleRequestEx(ref RequestObj ReqObj, MAN_TYPE nManType);

    public delegate Int32 DeleOnMediaTranscoder(MediaObj MedObjHigh, MediaObj MedObjMid, MediaObj MedObjLow);
    public delegate Int32 DeleOnResponse(RequestObj ResObj);
    public delegate Int32 DeleOnResponseEx(RequestObj ResObj);
    public delegate Int32 DeleOnEvent(EventObj EvtObj);
    public delegate Int32 DeleOnEventEx(EventObj EvtObj, List<MAN_TYPE> lstManType);

    #endregion

    /// <summary>
    /// Every manager implements this contract. Calls that return Int32 report 0 on success and a
    /// negative error code on failure.
    /// </summary>
    public interface IBaseMan
	{
        #region Initialize

        /// <summary>
        /// 매니져의 스레드를 시작한다
        /// </summary>
		Int32 StartService();
        
        /// <summary>
        /// 매니져의 스레드를 중지한다
        /// </summary>
		Int32 StopService();

        /// <summary>
        /// IBaseMan을 상속받은 클래스 중, 자신에게 필요한 파라메타를 IManInput으로 상속받아 전달해준다
        /// </summary>
        /// <param name="Input">해당 매니져에 필요한 Input 파라메타</param>
        /// <returns>성공시 0, 실패시 음수의 에러코드 리턴</returns>
		Int32 AcceptInput(IManInput Input);

        #endregion

        #region MessageHandler

        /// <summary>
        /// Request에 대한 Response 메시지 처리
        /// </summary>
        /// <param name="ReqObj">요청 객체 정보</param>
        /// <returns>성공시 0, 실패시 음수의 에러코드 리턴</returns>
        Int32 Request(ref RequestObj ReqObj);
		/// <summary>
		/// Same as Request, but also passes the MAN_TYPE the request is routed through.
		/// </summary>
		Int32 RequestEx(ref RequestObj ReqObj, MAN_TYPE nManType);
		Int32 OnResponse(RequestObj ResObj);
		Int32 OnResponseEx(RequestObj ResObj);
		Int32 OnEvent(EventObj EvtObj);
		/// <summary>
		/// The MAN_TYPE list names the managers the event concerns.
		/// </summary>
		Int32 OnEventEx(EventObj EvtObj, List<MAN_TYPE> lstManType);
		Int32 OnMedia(MediaObj MedObj);
        
        #endregion

        #region Link

        /// <summary>
        /// Returns the input object this manager exposes for linking to the manager of type
        /// nDestType.
        /// </summary>
        IManInput GetInput(MAN_TYPE nDestType);
        IManInputSink GetInputSink(MAN_TYPE nDestType);

        #endregion
    }
}
