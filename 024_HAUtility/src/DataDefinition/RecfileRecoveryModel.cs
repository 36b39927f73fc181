/*
 * Defines the concrete recovery messages, each a subclass of RECFILERECOVERY_MESSAGE whose
 * constructor sets the inherited type field to one RECFILERECOVERY_PIPE_MESSAGE_TYPE value. A
 * receiver can then switch on type to tell error, recovery start, files info, progress and success
 * messages apart.
 */
using System;

namespace HAUtility.DataDefinition
{
    /// <summary>
    /// The Serializable attribute is not inherited, so each subclass carries its own; without it,
    /// serializing an instance of that subclass fails.
    /// </summary>
    [Serializable]
    public class RECFILERECOVERY_MESSAGE_ERROR : RECFILERECOVERY_MESSAGE
    {
        public RECFILERECOVERY_MESSAGE_ERROR()
        {
            this.type = RECFILERECOVERY_PIPE_MESSAGE_TYPE.ERROR;
        }
    }

    [Serializable]
    public class RECFILERECOVERY_MESSAGE_RECOVERY_START : RECFILERECOVERY_MESSAGE
    {
        public RECFILERECOVERY_MESSAGE_RECOVERY_START()
        {
            this.type = RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECOVERY_START;
        }
    }

    [Serializable]
    public class RECFILERECOVERY_MESSAGE_RECOVERY_FILES_INFO : RECFILERECOVERY_MESSAGE
    {
        public RECFILERECOVERY_MESSAGE_RECOVERY_FILES_INFO()
        {
            this.type = RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECFILES_INFO;
        }
    }

    [Serializable]
    public class RECFILERECOVERY_MESSAGE_RECFILE_PROGRESS : RECFILERECOVERY_MESSAGE
    {
        public RECFILERECOVERY_MESSAGE_RECFILE_PROGRESS()
        {
            this.type = RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECFILE_PROGRESS;
        }
    }

    [Serializable]
    public class RECFILERECOVERY_MESSAGE_RECFILE_SUCCESS : RECFILERECOVERY_MESSAGE
    {
        public RECFILERECOVERY_MESSAGE_RECFILE_SUCCESS()
        {
            this.type = RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECFILE_SUCCESS;
        }
    }
}
