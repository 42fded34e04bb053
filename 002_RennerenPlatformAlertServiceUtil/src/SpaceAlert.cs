/*
 * Checks a disk-usage alert against the latest used-percentage stored for one disk, and decides
 * whether to record a new alert log entry, persist the alert's warning and critical counters, and
 * send an email. The disk row is looked up by the alert's endpoint and device ids. The newest
 * existing log for that endpoint gives the previous status. A log entry is written only when the
 * status changes, so that newest log keeps showing the last state between runs. Mail goes out on
 * each change and, while a state persists, on a repeat schedule.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository;
using Newtonsoft.Json;

namespace Renneren.Platform.AlertService.Utils
{
    public static class SpaceAlert
    {
        /// <summary>
        /// Does nothing when the alert is null or its type id is not 11. The device list is only
        /// used to look up the hostname, but it is read whenever a disk row is found, so it must
        /// not be null.
        /// </summary>
        public static void Start(alerts _alert, setting _mailsettings, List<devices> _allDevices)
        {
            if (_alert != null)
            {
                if (_alert.alerttypeid == 11)
                {

                    // Single quotes in the ids are doubled before they are put into the query
                    // text. A null result or no rows ends the method without logging or mailing.
                    var _DiskInfo = DTOs.GetGenericTypeRepository<devicedisk>(string.Format("select * from devicedisk where id='{0}' and parentid='{1}'", Convert.ToString(_alert.endpointid).Replace("'", "''"), Convert.ToString(_alert.deviceid).Replace("'", "''")), 1)?.FirstOrDefault();
                    if(_DiskInfo != null)
                    {
                        // These defaults stay in place when no branch below matches, so in that
                        // case nothing is written or sent.
                        string logdescription = "";
                        int logseverityid = 0;
                        string logstatus = "";
                        bool writelog = false;
                        bool sendmail = false;



                        // Filters only on endpoint id, so a log from any alert on the same
                        // endpoint counts as the previous state.
                        var lastlog = RennerenLogsRepository.Instance.All().Where(q => q.endpointid == _alert.endpointid).OrderByDescending(o => o.createdate).FirstOrDefault();
                        bool haslastlog = false;
                        if (lastlog!=null)
                        {
                            haslastlog = true;
                        }
                       

                        // Measured from the disk row's last update, not from the last log; the
                        // repeat-mail checks below use it.
                        TimeSpan timeelapsed = DateTime.Now - _DiskInfo.updatedate;




                        // With no earlier log, only a warning or critical level is reported; a
                        // value below the warning threshold does nothing here.
                        if (haslastlog==false)
                        {

                            // Commas become dots so decimal-comma text parses under the invariant
                            // culture, e.g. "92,5" gives 92.5. Text that is not a number throws
                            // here.
                            if ((float.Parse(_DiskInfo.percentage.Replace(',', '.'), CultureInfo.InvariantCulture)) >= _alert.criticalthreshold)
                            {


                                logdescription = _DiskInfo.percentage + " % (Disk Used) is above the critical limit of " + _alert.criticalthreshold.ToString() + " % in Disk Used.";

                                logseverityid = 3;
                                logstatus = "Critical";
                                _alert.criticalcount = 1;
                                _alert.warningcount = 0;
                                AlertRepository.Instance.Update(_alert);
                                writelog = true;
                                sendmail = true;
                            }
                            else
                            if ((float.Parse(_DiskInfo.percentage.Replace(',', '.'), CultureInfo.InvariantCulture)) >= _alert.warningthreshold)
                            {


                                logdescription = _DiskInfo.percentage + " % (Disk Used) is above the warning limit of " + _alert.warningthreshold.ToString() + " % in Disk Used.";

                                logseverityid = 2;
                                logstatus = "Warning";
                                _alert.criticalcount = 0;
                                _alert.warningcount = 1;
                                AlertRepository.Instance.Update(_alert);
                                writelog = true;
                                sendmail = true;
                            }
                        }

                        else
                        {



                            // Still critical with repeats enabled: no new log and the counters
                            // stay unchanged, so the last status stays "Critical". With repeats
                            // disabled, none of the later branches match a persistent critical
                            // state, so nothing happens.
                            if ((float.Parse(_DiskInfo.percentage.Replace(',', '.'), CultureInfo.InvariantCulture)) >= _alert.criticalthreshold && _alert.isnorepeat == false && lastlog.status == "Critical")
                            {

                                logdescription = _DiskInfo.percentage + " % (Disk Used) is above the critical limit of " + _alert.criticalthreshold.ToString() + " % in Disk Used.";

                                logseverityid = 3;
                                logstatus = "Critical";
                                writelog = false;

                                // Mails only in the first minute of each repeat period. With
                                // repeatevery 30, an elapsed time of 90.5 minutes gives a
                                // remainder of 0.5 and sends, while 61.4 gives 1.4 and does not. A
                                // repeatevery of 0 gives NaN, so no mail is sent.
                                if ((timeelapsed.TotalMinutes % _alert.repeatevery) < 1)
                                {
                                    sendmail = true;
                                }
                            }
                            else
                            if ((float.Parse(_DiskInfo.percentage.Replace(',', '.'), CultureInfo.InvariantCulture)) >= _alert.criticalthreshold && lastlog.status != "Critical")
                            {
                                logdescription = _DiskInfo.percentage + " % (Disk Used) is above the critical limit of " + _alert.criticalthreshold.ToString() + " % in Disk Used.";

                                logseverityid = 3;
                                logstatus = "Critical";
                                _alert.criticalcount = 1;
                                _alert.warningcount = 0;
                                AlertRepository.Instance.Update(_alert);
                                writelog = true;
                                sendmail = true;

                            }
                            else
                            if ((float.Parse(_DiskInfo.percentage.Replace(',', '.'), CultureInfo.InvariantCulture)) >= _alert.warningthreshold && _alert.isnorepeat == false && lastlog.status == "Warning")
                            {
                                logdescription = _DiskInfo.percentage + " % (Disk Used) is above the warning limit of " + _alert.warningthreshold.ToString() + " % in Disk Used.";


                                logseverityid = 2;
                                logstatus = "Warning";
                                writelog = false;

                                if ((timeelapsed.TotalMinutes % _alert.repeatevery) < 1)
                                {
                                    sendmail = true;
                                }
                            }
                            else
                            if ((float.Parse(_DiskInfo.percentage.Replace(',', '.'), CultureInfo.InvariantCulture)) >= _alert.warningthreshold && (float.Parse(_DiskInfo.percentage.Replace(',', '.'), CultureInfo.InvariantCulture)) < _alert.criticalthreshold && lastlog.status != "Warning")
                            {
                                logdescription = _DiskInfo.percentage + " % (Disk Used) is above the warning limit of " + _alert.warningthreshold.ToString() + " % in Disk Used.";

                                logseverityid = 2;
                                logstatus = "Warning";
                                _alert.criticalcount = 0;
                                _alert.warningcount = 1;
                                AlertRepository.Instance.Update(_alert);
                                writelog = true;
                                sendmail = true;

                            }
                            else
                            if (lastlog.status != "Info" && (float.Parse(_DiskInfo.percentage.Replace(',', '.'), CultureInfo.InvariantCulture)) < _alert.criticalthreshold && (float.Parse(_DiskInfo.percentage.Replace(',', '.'), CultureInfo.InvariantCulture)) < _alert.warningthreshold)
                            {
                                logdescription = _DiskInfo.percentage + " % (Disk Used) is below the warning and critical limit of " + _alert.warningthreshold.ToString() + " % in Disk Used.";

                                logseverityid = 1;
                                logstatus = "Info";
                                _alert.criticalcount = 0;
                                _alert.warningcount = 0;
                                AlertRepository.Instance.Update(_alert);
                                writelog = true;
                                sendmail = true;

                            }
                        }








                        // Built on every run, even when it is neither written nor mailed. The
                        // hostname is null when the device id is not in the list.
                        helioslogs logItem = new helioslogs()
                        {
                        
                        alertid= _alert.id,

                        logtypeid=3,
                        logtypename="Alert",

                        itemid=_alert.deviceid,
                        itemname= _allDevices.Where(q=>q.id==_alert.deviceid).FirstOrDefault()?.hostname,

                        endpointid=_alert.endpointid,
                        endpointname= _DiskInfo.devicename,

                        description=logdescription,

                        severityid=logseverityid,
                        status=logstatus,

                        createdate=DateTime.Now,
                        logdata=""

                        };



                        // Writing only on state changes is what lets the next run tell a repeat
                        // from a transition.
                        if (writelog == true)
                        {

                            Logger.writeLog(logItem);

                        }


                        // A flagged mail is dropped without notice when no mail settings are
                        // given.
                        if (sendmail == true && _mailsettings!=null)
                        {


                            var emailBody = "Device: " + logItem.itemname + "\n" +
                                                                 "Endpoint: " + logItem.endpointname + "\n" +
                                                                "Severity: " + logItem.status + "\n" +
                                                                "Date: " + logItem.createdate.ToString() + "\n";

                            // The settings' config text is read as JSON with host, port, username
                            // and password fields through dynamic binding.
                            dynamic mailsettingsjson = JsonConvert.DeserializeObject(_mailsettings.config);

                            string Server = mailsettingsjson.host;

                            int port = mailsettingsjson.port;

                            string mail = mailsettingsjson.username;

                            string pass = mailsettingsjson.password;

                            // The log description becomes the mail subject, and the recipient is
                            // the alert's own address field.
                            MailSender.SendMail(Server, mail, pass, _alert.emailaddres, port, logdescription, emailBody);


                        }








                    }


                }
            }
        }
    }
}
