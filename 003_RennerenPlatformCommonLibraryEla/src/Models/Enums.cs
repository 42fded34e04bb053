/*
 * Groups two enums whose members carry fixed integer values: alert kinds numbered 12 to 17, and
 * event statuses 2 and 3.
 */
namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public static class Enums
    {
        public enum eAlertType
        {
            ConnectionLatencyIn = 12,
            ConnectionLatencyOut = 13,
            ConnectionDurationIn = 14,
            ConnectionDurationOut = 15,
            ConnectionDataIn = 16,
            ConnectionDataOut = 17
        }

        public enum eEventStatus
        {
            Warning = 2,
            Critical = 3
        }
    }
}
