/*
 * Turns a suffix type into an index-name suffix from the local clock: YearAndMonth gives
 * _year-month with an unpadded month, for example -3, others nothing.
 */
using System;

namespace Common.ServiceInfrastructure.Logging
{
    public static class LogSuffixTypeExtensions
    {
        public static string GetSuffixString(this LogSuffixType logSuffixType)
        {
            if (logSuffixType == LogSuffixType.YearAndMonth)
            {
                return string.Format("_{0}-{1}", DateTime.Now.Year, DateTime.Now.Month);
            }

            return string.Empty;
        }
    }
}
