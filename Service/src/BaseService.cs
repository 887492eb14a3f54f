/*
 * Holds an injectable ILogService exposed through the logger property.
 */
using Common.Util;

namespace Service
{
    public class BaseService
    {
        ILogService _logger;

        public ILogService logger
        {
            get { return _logger; }
            set { _logger = value; }
        }

    }
}
