/*
 * Declares timestamp lookups returning an ICPULoad interval or a load.
 */
namespace ralroRel
{
    public interface IResourceManager
    {

        ICPULoad GetInterval(ulong Timestamp);
        int GetLoad(ulong TimeStamp);

    
    }
}
