/*
 * Defines three int-backed option enums: time-difference format, restore preference and view
 * modes. Each member has an explicit value starting at zero.
 */
namespace ralroRel.Options
{
    public enum SipTimeDifferenceFormat : int
    {
        MinutesSeconds = 0,
        Seconds = 1
    }
    public enum RestorePreference : int
    {
        Local = 0,
        File = 1
    }
    public enum ViewModes : int
    {
        KeepSelected = 0,
        Sessions = 1,
        DetailsSipMessageFlow = 2,
        DetailsSipMessages = 3,
        StreamListStreamResult = 4,
        StreamListStreamResultFlags = 5
    }
}
