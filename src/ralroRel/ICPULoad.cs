/*
 * Exposes a load value bounded by start and end timestamps.
 */
namespace ralroRel
{
    public interface ICPULoad
    {
        int Load { get;  }
        ulong StartTimeStamp { get;  }
        ulong EndTimeStamp { get; }

        bool MatchTimeStamp(ulong Refernce);

    }

}
