/*
 * Selects whether log index names get no suffix or a year-month suffix.
 */
namespace Common.ServiceInfrastructure.Logging
{
    public enum LogSuffixType
    {
        None,
        YearAndMonth
    }
}
