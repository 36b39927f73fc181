/*
 * Carries one error as a code, a payload and the payload's kind, plus the full name of the method
 * that created it, which the constructors that take arguments read from the call stack.
 * GetErrorMessage turns these into one log line using LangManager's translation of the code, and
 * Clone copies the payload according to its kind. errorMessageType decides how errorMessage is
 * read, so the two must agree: STRING payloads are printed with ToString and REDIS_MESSAGE
 * payloads are cast.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using HAUtility.LangLib;

namespace HAUtility.DataDefinition
{
    [Serializable]
    public class ErrorInfo : ICloneable
    {
        /// <summary>
        /// Only the constructors with arguments and Clone set this; GetErrorMethod exposes it
        /// read-only.
        /// </summary>
        private string _errorMethod { get; set; }
        public string GetErrorMethod { get { return _errorMethod; } }
        public ERROR_CODE errorType { get; set; }
        public ErrorMessageType errorMessageType { get; set; }
        public Object errorMessage { get; set; }

        public string GetErrorMessage()
        {
            string resultString = null;
            // The error code's integer value is used as the text ID for translation, and sections
            // are joined without a space before ERR_MSG, giving for example ERR_METHOD[A.B.Run]
            // ERR[text]ERR_MSG[detail].
            resultString = "ERR_METHOD[" + _errorMethod + "] ERR[" + LangManager.TransLanguage((int)errorType) + "]";

            // NULL and any other kind add no ERR_MSG section; a STRING kind with a null
            // errorMessage throws on ToString.
            switch (errorMessageType)
            {
                case ErrorMessageType.STRING:
                    resultString += "ERR_MSG[" + errorMessage.ToString() + "]";
                    break;
                case ErrorMessageType.REDIS_MESSAGE:
                    resultString += "ERR_MSG[" + ((REDIS_MESSAGE)errorMessage).MessageType.ToString() + "]";
                    break;
            }

            return resultString;
        }

        public ErrorInfo()
        {
            // Left null here instead of calling GetCaller, so Clone can build on this constructor
            // and then copy the original's method name.
            this._errorMethod = null;
            this.errorType = ERROR_CODE.ERROR_0000;
            this.errorMessageType = ErrorMessageType.NULL;
            this.errorMessage = null;
        }

        public ErrorInfo(
            ERROR_CODE errorType,
            ErrorMessageType errorMessageType,
            Object errorMessage
        )
        {
            this._errorMethod = GetCaller();
            this.errorType = errorType;
            this.errorMessageType = errorMessageType;

            // With kind NULL the passed payload is dropped, so no payload is kept that
            // GetErrorMessage and Clone would ignore.
            switch (errorMessageType)
            {
                case ErrorMessageType.NULL:
                    this.errorMessage = null;
                    break;
                default:
                    this.errorMessage = errorMessage;
                    break;
            }
        }

        public ErrorInfo(
            ERROR_CODE errorType
        )
        {
            this._errorMethod = GetCaller();
            this.errorType = errorType;
            this.errorMessageType = ErrorMessageType.NULL;
            this.errorMessage = null;
        }

        public object Clone()
        {
            ErrorInfo newClone = new ErrorInfo();
            newClone._errorMethod = this._errorMethod;
            newClone.errorType = this.errorType;
            newClone.errorMessageType = this.errorMessageType;

            // Kinds other than REDIS_MESSAGE and STRING leave the clone's payload null, as set by
            // the default constructor.
            switch (this.errorMessageType)
            {
                case ErrorMessageType.REDIS_MESSAGE:
                    newClone.errorMessage = ((REDIS_MESSAGE)this.errorMessage).Clone();
                    break;
                case ErrorMessageType.STRING:
                    newClone.errorMessage = this.errorMessage.ToString();
                    break;
            }

            return newClone;
        }

        private static string GetCaller()
        {
            string _caller = null;
            StackTrace stackTrace = new StackTrace();
            // Frame 0 is GetCaller and frame 1 the ErrorInfo constructor, so frame 2 is the method
            // that wrote new ErrorInfo(...); calling GetCaller from anywhere else records a
            // different frame.
            StackFrame frame = stackTrace.GetFrame(2);
            MethodBase methodBase = frame.GetMethod();
            _caller = methodBase.ReflectedType.FullName + "." + methodBase.Name;

            return _caller;
        }
    }
}
