/*
 * Exposes one shared NLog logger named quartzLogger, fetched on first use.
 */
using NLog;

namespace Utils
{
    public static class NlogHelper
    {
        public static Logger quartzLogger = LogManager.GetLogger("quartzLogger");
    }
}
