/*
 * Receives serialized messages from the record-file recovery service over a pipe and turns them
 * into progress-bar updates, a file-name label and log rows on the HAClient form.
 * OnPipeMessageFromRecFileRecovery deserializes each byte array through a type-restricting binder
 * and dispatches it by message type through the static pipeMessageFunc table, which
 * createPipeMessageFunctionDictionary must fill first. The handlers share the logItem row and the
 * totLength and sumLength counters. RECFILES_INFO sets the total, and RECFILE_INFO,
 * RECFILE_PROGRESS and RECFILE_SUCCESS build and log one row per file, while ERROR, STOP and
 * COMPLETE log, reset or clear that state. IPSubnetList is a separate list of address pairs that
 * renders each column as one delimited string.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ServiceProcess;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Net.NetworkInformation;
using HAUtility.DataDefinition;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using log4net;
using System.Reflection;
using System.Net.Sockets;
using HAClientUi.Handler;
using System.Resources;

namespace HAClientUi
{
	/// <summary>
	/// Key holds the address and Value the subnet, as ToIPString and ToSubnetString read them.
	/// </summary>
	[Serializable]
	public class IPSubnetList : List<KeyValuePair<string, string>>
	{
		/// <summary>
		/// Appends each key followed by the delimiter, then cuts one character off the end to drop
		/// the trailing delimiter. With keys A and B and a one-character delimiter d this gives
		/// "AdB", and an empty list gives "".
		/// </summary>
		public string ToIPString()
		{
			string str = "";
			foreach (KeyValuePair<string, string> each in this)
			{
				str = str + each.Key + HAUtility.HAEnvironment.DELIMITER_IP_ADDRESS;
			}
			if (!string.IsNullOrEmpty(str))
			{
				str = str.Substring(0, str.Length - 1);
			}

			return str;
		}

		/// <summary>
		/// Same joining and trimming as ToIPString, applied to the Values.
		/// </summary>
		public string ToSubnetString()
		{
			string str = "";
			foreach (KeyValuePair<string, string> each in this)
			{
				str = str + each.Value + HAUtility.HAEnvironment.DELIMITER_IP_ADDRESS;
			}
			if (!string.IsNullOrEmpty(str))
			{
				str = str.Substring(0, str.Length - 1);
			}

			return str;
		}
	}

	public partial class HAClient : Form
	{
		/// <summary>
		/// Only RCS_NONE and RCS_STOP change anything in SetRecoveryState: RCS_NONE clears logItem
		/// and RCS_STOP clears the file-name label.
		/// </summary>
		public enum REOCVERY_CONTROL_STATE { RCS_NONE, RCS_RECOVERY, RCS_STOP };

		private static Dictionary<string, string> _languageDic = new Dictionary<string, string>();
		/// <summary>
		/// One log row under construction, with every field a formatted string; handlers fill it
		/// across several messages and AddLog records it.
		/// </summary>
		private struct LogItem
		{
			public string name;
			public string sTime;
			public string eTime;
			public string description;
			/// <summary>
			/// Resets to empty strings rather than null; callers test the fields with
			/// string.IsNullOrEmpty, so either counts as unset.
			/// </summary>
			public void Release()
			{
				this.name = "";
				this.sTime = "";
				this.eTime = "";
				this.description = "";
			}
		}

		private void SetFileName(string name)
		{
			// When called from a thread other than the label's, the update is queued with
			// BeginInvoke and this method returns before it is applied; otherwise the text is set
			// at once.
			if (this.labelDataRecoveryFileName.InvokeRequired)
			{
				this.labelDataRecoveryFileName.BeginInvoke((MethodInvoker)delegate()
				{
					labelDataRecoveryFileName.Text = name;
				});
			}
			else
			{
				labelDataRecoveryFileName.Text = name;
			}
		}

		private void SetRecoveryState(REOCVERY_CONTROL_STATE state)
		{
			switch (state)
			{
				case REOCVERY_CONTROL_STATE.RCS_NONE:
					logItem.Release();
					break;
				case REOCVERY_CONTROL_STATE.RCS_RECOVERY:
					break;
				case REOCVERY_CONTROL_STATE.RCS_STOP:
					SetFileName("");
					break;
				default:
					break;
			}
		}

		#region RecFileRecoveryServicePipe
		/// <summary>
		/// Shared signature of every pipe handler, so one table can map each message type to its
		/// handler.
		/// </summary>
		public delegate void dele_PipeMessage(RECFILERECOVERY_MESSAGE message);

		/// <summary>
		/// Static and null until createPipeMessageFunctionDictionary runs, and GetPipeMessageFunc
		/// dereferences it, so the table must be built before the first message is dispatched. Its
		/// delegates are bound to the HAClient instance that built it.
		/// </summary>
		static Dictionary<RECFILERECOVERY_PIPE_MESSAGE_TYPE, dele_PipeMessage> pipeMessageFunc = null;

		/// <summary>
		/// Restricts the types BinaryFormatter may create while reading a pipe message. A type name
		/// that does not resolve, or resolves to a type that is not allowed, raises
		/// SerializationException and aborts the whole deserialization.
		/// </summary>
		private sealed class RecFileRecoveryMessageBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = Type.GetType(typeName + ", " + assemblyName, false);
				if (type != null && IsAllowedType(type))
				{
					return type;
				}
				throw new SerializationException("Unexpected type in pipe message: " + typeName);
			}

			/// <summary>
			/// Allows types from the assembly that defines RECFILERECOVERY_MESSAGE, arrays of
			/// allowed elements, and primitives, enums and the listed value types and strings. It
			/// also allows generic System.Collections.Generic types whose type arguments are all
			/// allowed, so List&lt;string&gt; passes while a list of Uri fails.
			/// </summary>
			private static bool IsAllowedType(Type type)
			{
				if (type.Assembly == typeof(RECFILERECOVERY_MESSAGE).Assembly)
				{
					return true;
				}
				if (type.IsArray)
				{
					return IsAllowedType(type.GetElementType());
				}
				if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime)
					|| type == typeof(decimal) || type == typeof(TimeSpan) || type == typeof(Guid))
				{
					return true;
				}
				if (type.IsGenericType && type.Namespace == "System.Collections.Generic")
				{
					foreach (Type argument in type.GetGenericArguments())
					{
						if (!IsAllowedType(argument))
						{
							return false;
						}
					}
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Returns null for a message type with no entry, and the caller then ignores the message.
		/// </summary>
		public dele_PipeMessage GetPipeMessageFunc(RECFILERECOVERY_PIPE_MESSAGE_TYPE msg)
		{
			dele_PipeMessage msgFunc = null;
			pipeMessageFunc.TryGetValue(msg, out msgFunc);

			return msgFunc;
		}

		private void createPipeMessageFunctionDictionary()
		{
			pipeMessageFunc = new Dictionary<RECFILERECOVERY_PIPE_MESSAGE_TYPE, dele_PipeMessage>
			{
				{RECFILERECOVERY_PIPE_MESSAGE_TYPE.DEFAULT,					new dele_PipeMessage(RecvPipe_MESSAGE_NONE)},
				{RECFILERECOVERY_PIPE_MESSAGE_TYPE.EVENT,					new dele_PipeMessage(RecvPipe_MESSAGE_EVENT)},
				{RECFILERECOVERY_PIPE_MESSAGE_TYPE.ERROR,					new dele_PipeMessage(RecvPipe_MESSAGE_ERROR)},					
				{RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECOVERY_START,			new dele_PipeMessage(RecvPipe_MESSAGE_RECOVERY_START)},
				{RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECFILES_INFO,			new dele_PipeMessage(RecvPipe_MESSAGE_RECFILES_INFO)},
				{RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECOVERY_STOP,			new dele_PipeMessage(RecvPipe_MESSAGE_RECOVERY_STOP)},
				{RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECOVERY_COMPLETE,		new dele_PipeMessage(RecvPipe_MESSAGE_RECOVERY_COMPLETE)},
				{RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECFILE_INFO,			new dele_PipeMessage(RecvPipe_MESSAGE_RECFILE_INFO)},
				{RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECFILE_PROGRESS,		new dele_PipeMessage(RecvPipe_MESSAGE_RECFILE_PROGRESS)},
				{RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECFILE_SUCCESS,			new dele_PipeMessage(RecvPipe_MESSAGE_RECFILE_SUCCESS)}
			};
		}

		public void OnPipeMessageFromRecFileRecovery(byte[] message)
		{
			MemoryStream syncStream = new MemoryStream(message);
			BinaryFormatter formatter = new BinaryFormatter();
			formatter.Binder = new RecFileRecoveryMessageBinder();
			// Throws InvalidCastException if the root object is some other allowed type.
			RECFILERECOVERY_MESSAGE pipeMessage = (RECFILERECOVERY_MESSAGE)formatter.Deserialize(syncStream);

			// The handler runs synchronously on the thread that delivered the bytes.
			dele_PipeMessage dele = GetPipeMessageFunc(pipeMessage.GetMessageType());
			if (dele == null)
			{
				return;
			}

			dele(pipeMessage);
		}

		public void RecvPipe_MESSAGE_NONE(RECFILERECOVERY_MESSAGE message)
		{
		}

		public void RecvPipe_MESSAGE_EVENT(RECFILERECOVERY_MESSAGE message)
		{
		}

		/// <summary>
		/// Builds one log row per error, comparing message strings case-insensitively. Most errors
		/// fill the fields with "-" placeholders and the current time, and the file errors take the
		/// name from the attached RecFileInfo. Disconnected keeps the name and start time already
		/// set, and ERR_RESUME only resets progress. The row is always logged and then cleared.
		/// </summary>
		public void RecvPipe_MESSAGE_ERROR(RECFILERECOVERY_MESSAGE message)
		{
			if (string.Compare(HARecFileRecoveryServiceErrorString.ERR_NOTEXIST_FILES, message.GetMessage(), true) == 0)
			{
				logItem.name = "-";
				logItem.sTime = "-";
				logItem.eTime = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
				logItem.description = "No Exist Files";
			}
			else if (string.Compare(HARecFileRecoveryServiceErrorString.ERR_NOTEXIST_FILE, message.GetMessage(), true) == 0)
			{
				RecFileInfo fileInfo = (RecFileInfo)message.GetData();
				if (fileInfo != null)
				{
					string targetfile = string.Empty;
					// Prefers the active name and falls back to the standby name when the active
					// one is null or empty.
					if (string.IsNullOrEmpty(fileInfo.activeName))
					{
						targetfile = fileInfo.standbyName;
					}
					else
					{
						targetfile = fileInfo.activeName;
					}

					// Keeps the last three path segments for display, or all of a shorter path.
					string[] pathParts = targetfile.Split(new char[] { '\\' });
					int first = Math.Max(0, pathParts.Length - 3);
					logItem.name = string.Join("\\", pathParts, first, pathParts.Length - first);
				}
				else
				{
					logItem.name = "-";
				}
				logItem.sTime = "-";
				logItem.eTime = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
				logItem.description = "No Exist File";
			}
			else if (string.Compare(HARecFileRecoveryServiceErrorString.ERR_FILE_OPEN, message.GetMessage(), true) == 0)
			{
				RecFileInfo fileInfo = (RecFileInfo)message.GetData();
				if (fileInfo != null)
				{
					string targetfile = string.Empty;
					if (string.IsNullOrEmpty(fileInfo.activeName))
					{
						targetfile = fileInfo.standbyName;
					}
					else
					{
						targetfile = fileInfo.activeName;
					}

					string[] pathParts = targetfile.Split(new char[] { '\\' });
					int first = Math.Max(0, pathParts.Length - 3);
					logItem.name = string.Join("\\", pathParts, first, pathParts.Length - first);
				}
				else
				{
					logItem.name = "-";
				}
				logItem.sTime = "-";
				logItem.eTime = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
				logItem.description = "Fail to open file";
			}
			else if (string.Compare(HARecFileRecoveryServiceErrorString.ERR_DRIVE_SETTINGINFO, message.GetMessage(), true) == 0)
			{
				logItem.name = "-";
				logItem.sTime = "-";
				logItem.eTime = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
				logItem.description = "Stop(No Exist Recovery Disk Info)";
				SetRecoveryState(REOCVERY_CONTROL_STATE.RCS_STOP);
			}
			else if (string.Compare(HARecFileRecoveryServiceErrorString.ERR_NOTEXIST_DRIVE, message.GetMessage(), true) == 0)
			{
				logItem.name = "-";
				logItem.sTime = "-";
				logItem.eTime = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
				logItem.description = "Stop(No Exist HDD)";
				SetRecoveryState(REOCVERY_CONTROL_STATE.RCS_STOP);
			}
			else if (string.Compare(HARecFileRecoveryServiceErrorString.ERR_TRANSLATION_DISCONNECTED, message.GetMessage(), true) == 0)
			{
				// Name and sTime stay as RECFILE_INFO set them, so the row identifies the
				// interrupted file.
				logItem.eTime = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
				logItem.description = "Disconnected";
				SetProgressPos(0);
				SetRecoveryState(REOCVERY_CONTROL_STATE.RCS_STOP);
			}
			else if(string.Compare(HARecFileRecoveryServiceErrorString.ERR_HDD_FULL, message.GetMessage(), true) == 0)
			{
				logItem.name = "-";
				logItem.sTime = "-";
				logItem.eTime = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
				logItem.description = "Stop(Hard Disk Full)";
				SetRecoveryState(REOCVERY_CONTROL_STATE.RCS_STOP);
			}
			else if (string.Compare(HARecFileRecoveryServiceErrorString.ERR_RESUME, message.GetMessage(), true) == 0)
			{
				// Leaves logItem untouched, so the AddLog below records the current row as it
				// stands.
				SetProgressPos(0);
			}
			else
			{
				logItem.name = "-";
				logItem.sTime = "-";
				logItem.eTime = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
				logItem.description = message.GetMessage();
			}

			AddLog(logItem);
			logItem.Release();
		}

		public void RecvPipe_MESSAGE_RECOVERY_START(RECFILERECOVERY_MESSAGE message)
		{
		}

		/// <summary>
		/// Sums the fileSize of every listed file into totLength and restarts sumLength, which sets
		/// the denominator that RECFILE_PROGRESS divides by. An empty list leaves totLength at 0,
		/// and null data leaves both counters unchanged.
		/// </summary>
		public void RecvPipe_MESSAGE_RECFILES_INFO(RECFILERECOVERY_MESSAGE message)
		{
			RecFileInfoList fileInfos = (RecFileInfoList)message.GetData();
			if (fileInfos == null)
			{
				return;
			}

			totLength = 0;
			sumLength = 0;
			foreach (RecFileInfo each in fileInfos)
			{
				totLength = totLength + each.fileSize;
			}

			string sizeLog = String.Format("Total Size = {0}", totLength);
			log.Debug("[HARecovery][RecvPipe_MESSAGE_RECFILES_INFO] : " + sizeLog);
		}

		/// <summary>
		/// Logs a Stop row only when a file was in progress, that is when logItem.name is set, and
		/// then clears the row. When forceStop is set it also applies RCS_STOP, and forceStop is
		/// reset here in every case.
		/// </summary>
		public void RecvPipe_MESSAGE_RECOVERY_STOP(RECFILERECOVERY_MESSAGE message)
		{
			sumLength = 0;
			totLength = 0;
			SetProgressPos(0);

			logItem.eTime = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
			logItem.description = "Stop";

			if (!string.IsNullOrEmpty(logItem.name))
			{
				AddLog(logItem);
			}
			logItem.Release();
			SetFileName("");
			
			if (forceStop)
			{
				SetRecoveryState(REOCVERY_CONTROL_STATE.RCS_STOP);
			}
			forceStop = false;
		}

		/// <summary>
		/// Resets both counters and the bar and clears logItem through RCS_NONE. RECFILE_SUCCESS
		/// calls this with a null message, so the argument must not be read.
		/// </summary>
		public void RecvPipe_MESSAGE_RECOVERY_COMPLETE(RECFILERECOVERY_MESSAGE message)
		{
			sumLength = 0;
			totLength = 0;
			SetProgressPos(0);
			SetRecoveryState(REOCVERY_CONTROL_STATE.RCS_NONE);
		}

		/// <summary>
		/// Starts the row for the next file by stamping the start time, taking the name trimmed to
		/// its last path segments and showing it in the label.
		/// </summary>
		public void RecvPipe_MESSAGE_RECFILE_INFO(RECFILERECOVERY_MESSAGE message)
		{
			RecFileInfo fileInfo = (RecFileInfo)message.GetData();
			if (fileInfo == null)
			{
				return;
			}

			logItem.sTime = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
			string targetfile = string.Empty;
			if (string.IsNullOrEmpty(fileInfo.activeName))
			{
				targetfile = fileInfo.standbyName;
			}
			else
			{
				targetfile = fileInfo.activeName;
			}

			string[] pathParts = targetfile.Split(new char[] { '\\' });
			// Example: "C:\rec\cam1\day\f.rec" splits into five parts, first is 2, and the name
			// becomes "cam1\day\f.rec"; a two-part path keeps both parts.
			int first = Math.Max(0, pathParts.Length - 3);
			logItem.name = string.Join("\\", pathParts, first, pathParts.Length - first);

			SetFileName(logItem.name);
			SetRecoveryState(REOCVERY_CONTROL_STATE.RCS_RECOVERY);
		}

		public void RecvPipe_MESSAGE_RECFILE_PROGRESS(RECFILERECOVERY_MESSAGE message)
		{
			RecFileTranslationData progress = (RecFileTranslationData)message.GetData();
			if (progress == null)
			{
				return;
			}

			string targetfile = string.Empty;
			if (string.IsNullOrEmpty(progress.activeName))
			{
				targetfile = Path.GetFileName(progress.standbyName);
			}
			else
			{
				targetfile = Path.GetFileName(progress.activeName);
			}

			// sTime and name are filled here only if RECFILE_INFO did not set them, and the name
			// is then the bare file name rather than a trimmed path.
			if (string.IsNullOrEmpty(logItem.sTime))
			{
				logItem.sTime = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
			}
			if (string.IsNullOrEmpty(logItem.name))
			{
				logItem.name = Path.GetFileName(targetfile);
			}
			// The label is rewritten only when it differs from the name, ignoring case.
			if (string.Compare(labelDataRecoveryFileName.Text, logItem.name, true) != 0)
			{
				SetFileName(logItem.name);
			}

			// Counts the finished files plus the bytes of the current file over the total. With
			// sumLength 300, translationLength 150 and totLength 1000, per is 0.45 and pos is 45;
			// the int cast truncates.
			long curLength = sumLength + progress.translationLength;
			double per = (double)curLength / (double)totLength;
			int pos = (int)(per * 100);

			SetProgressPos(pos);
			SetRecoveryState(REOCVERY_CONTROL_STATE.RCS_RECOVERY);
		}

		/// <summary>
		/// Adds the file's size to sumLength and logs a Success row. Once sumLength reaches or
		/// passes totLength, completion runs. In either case RCS_NONE then clears logItem for the
		/// next file.
		/// </summary>
		public void RecvPipe_MESSAGE_RECFILE_SUCCESS(RECFILERECOVERY_MESSAGE message)
		{
			RecFileInfo fileInfo = (RecFileInfo)message.GetData();
			if (fileInfo == null)
			{
				return;
			}

			string targetfile = string.Empty;
			if (string.IsNullOrEmpty(fileInfo.activeName))
			{
				targetfile = Path.GetFileName(fileInfo.standbyName);
			}
			else
			{
				targetfile = Path.GetFileName(fileInfo.activeName);
			}

			if (string.IsNullOrEmpty(logItem.sTime))
			{
				logItem.sTime = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
			}
			if (string.IsNullOrEmpty(logItem.name))
			{
				logItem.name = Path.GetFileName(targetfile);
			}
			sumLength = sumLength + fileInfo.fileSize;
			logItem.eTime = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
			logItem.description = "Success";

			AddLog(logItem);
			SetFileName("");

			if (sumLength >= totLength)
			{
				RecvPipe_MESSAGE_RECOVERY_COMPLETE(null);
			}
			SetRecoveryState(REOCVERY_CONTROL_STATE.RCS_NONE);
		}

		#endregion

		public void OnPipeMessageForTrayIcon(byte[] message)
		{
		}

		private delegate void LicenseChangedRequestRegistrationCallBack();
	}
}
