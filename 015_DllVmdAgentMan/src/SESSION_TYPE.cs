namespace DllVmdAgentMan
{
    /// <summary>Kind of session the agent's server holds (the wall controller's control session).</summary>
    enum SESSION_TYPE : uint
    {
        NONE = 0,
        SESSION_TYPE_SVM = 1,
    }

    /// <summary>The kind of agent, written into byte 7 of its object id.</summary>
    enum VERSION_INFO : byte
    {
        VERSION_VMD = 1,
    }
}
