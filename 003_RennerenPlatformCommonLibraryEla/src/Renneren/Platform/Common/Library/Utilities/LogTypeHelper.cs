using System;

namespace Renneren.Platform.Common.Library.Utilities
{
   public static  class LogTypeHelper
    {
        public static string getLogTypeName(int _logtypeid)
        {
            string _rtrlogtypename = "";

            switch (_logtypeid)
            {
                case 1:
                    _rtrlogtypename = "User";
                    break;
                case 2:
                    _rtrlogtypename = "Gui";
                    break;
                case 3:
                    _rtrlogtypename = "Service";
                    break;
                case 4:
                    _rtrlogtypename = "Alert";
                    break;
                case 5:
                    _rtrlogtypename = "Notification";
                    break;
                default:
                    Console.WriteLine("Nothing");
                    break;
            }

            return _rtrlogtypename;
        }

        public static string getSeverityName(int _logtypeid)
        {
            string _rtrlogtypename = "";

            switch (_logtypeid)
            {
                case 1:
                    _rtrlogtypename = "Info";
                    break;
                case 2:
                    _rtrlogtypename = "Warning";
                    break;
                case 3:
                    _rtrlogtypename = "Critical";
                    break;
                case 4:
                    _rtrlogtypename = "Up";
                    break;
                case 5:
                    _rtrlogtypename = "Down";
                    break;
                default:
                    Console.WriteLine("Nothing");
                    break;
            }

            return _rtrlogtypename;
        }
    }
}
