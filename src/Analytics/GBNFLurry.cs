/*
 * Declares three plain enums for event-recording results, logging verbosity and user gender;
 * nothing here holds logic or state.
 */
namespace Analytics
{
    public enum EventRecordStatus
    {
        Failed,
        Recorded,
        UniqueCountExceeded,
        ParamsCountExceeded,
        LogCountExceeded,
        LoggingDelayed
    }

    public enum LogLevel
    {
        None,
        CriticalOnly,
        Debug,
        All
    }

    public enum UserGender
    {
        None,
        Male,
        Female
    }

    
}
