/*
 * Turns numeric log-type and severity ids into display names with two separate switch lookups.
 * Both return an empty string for any id they do not list and print a line to the console in that
 * case.
 */
using System;

namespace Renneren.Platform.Common.Library.Utilities
{
   public static  class LogTypeHelper
    {
        /// <summary>
        /// Ids 1 to 5 map to User, Gui, Service, Alert and Notification; for example 3 returns
        /// Service, while 0 or 6 keeps the empty initial value.
        /// </summary>
        public static string getLogTypeName(int _logtypeid)
        {
            string _logtypename = "";

            switch (_logtypeid)
            {
                case 1:
                    _logtypename = "User";
                    break;
                case 2:
                    _logtypename = "Gui";
                    break;
                case 3:
                    _logtypename = "Service";
                    break;
                case 4:
                    _logtypename = "Alert";
                    break;
                case 5:
                    _logtypename = "Notification";
                    break;
                default:
                    Console.WriteLine("Nothing");
                    break;
            }

            return _logtypename;
        }

        /// <summary>
        /// Severity follows the same pattern: 2 yields Warning, 5 yields Down, and any id outside 1
        /// to 5 yields an empty string.
        /// </summary>
        public static string getSeverityName(int _severityid)
        {
            string _severityname = "";

            switch (_severityid)
            {
                case 1:
                    _severityname = "Info";
                    break;
                case 2:
                    _severityname = "Warning";
                    break;
                case 3:
                    _severityname = "Critical";
                    break;
                case 4:
                    _severityname = "Up";
                    break;
                case 5:
                    _severityname = "Down";
                    break;
                default:
                    Console.WriteLine("Nothing");
                    break;
            }

            return _severityname;
        }
    }
}
