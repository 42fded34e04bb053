using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository;

namespace Renneren.Platform.AlertService.Utils
{
    static class Logger
    {
        public static void writeLog(helioslogs _logdata)
        {
            RennerenLogsRepository.Instance.Save(_logdata);
        }
    }
}
