/*
 * Writes messages either to the Windows event log or to a daily text file beside the application.
 * If writing the file throws, it falls back to the event log.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Renneren.Platform.Common.Library.Utilities
{
    public class Logging
    {
        public string sLogFormat;
        public string sErrorTime;

        
        /// <summary>
        /// Registers the source under the given log only when it does not exist yet, so the entry
        /// can be written.
        /// </summary>
        public void WriteToEventLog(string sLog, string sSource, string message, EventLogEntryType level)

        {
            if (!EventLog.SourceExists(sSource))
            {
                EventLog.CreateEventSource(sSource, sLog);
            }
            EventLog.WriteEntry(sSource, message, level);

        }

        public void WriteToLogFile(string sErrMsg)
        {
            try

            {
                sLogFormat = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + " ==> ";
                // Month and day are not zero-padded, so month 1 day 11 and month 11 day 1 give the
                // same digits after the year and append to one file.
                sErrorTime = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString();

                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sErrorTime + ".log"), sLogFormat + sErrMsg + Environment.NewLine);
            }
            catch (Exception e)
            {

               
                WriteToEventLog("Renneren Platform", "Logging.WriteToLogFile",  "Error: " + e.ToString(), EventLogEntryType.Error);
            }


        }
    }
}
