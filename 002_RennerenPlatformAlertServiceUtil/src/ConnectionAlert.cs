/*
 * Checks one connection alert against the newest metrics of a matching network connection and,
 * when a threshold is crossed, records a Warning or Critical outcome. Start resolves the source
 * and target addresses from the interface list and reads the endpoint's newest log entry. It then
 * runs one of six branches picked by alert type: each looks up the endpoint's port, the connection
 * row and its first details row, and compares latency, duration, rxbytes or txbytes with the
 * alert's thresholds. A hit updates the alert's counters in the alert repository, writes a log
 * entry, and sends an email when mail settings are given.
 */
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Renneren.Platform.AlertService.Utils
{
    /// <summary>
    /// Holds no state of its own; everything Start needs comes from its arguments or is read from
    /// the repositories and DTOs queries on each call.
    /// </summary>
    public static class ConnectionAlert
    {
        /// <summary>
        /// Runs one check for one alert and returns nothing. The result shows only as side effects:
        /// an updated alert row, a log entry and possibly a mail. _alert supplies the device,
        /// target device, endpoint and thresholds. _interfaces maps device ids to IP addresses,
        /// _allDevices supplies the host name for the log, and _mailsettings may be null to
        /// suppress mail.
        /// </summary>
        public static void Start(alerts _alert, setting _mailsettings, List<devices> _allDevices, List<interfaces> _interfaces)
        {
            // A null alert returns before any query runs, so nothing is read or written.
            if (_alert == null)
                return;

            // Only ids in the inclusive range between the ConnectionLatencyIn and
            // ConnectionDataOut enum values go on. An id in that range that matches none of the
            // six branches below leaves writelog and weHaveAlert false, so no log is written and
            // no mail is sent.
            if (_alert.alerttypeid < (int)Enums.eAlertType.ConnectionLatencyIn || _alert.alerttypeid > (int)Enums.eAlertType.ConnectionDataOut)
                return;

            // Takes the first interface whose parentid is the alert's device, and the same for the
            // target device below. With no match the address is null. SqlValue then passes null
            // on, and string concatenation turns it into an empty string, so the query compares
            // against '' rather than failing.
            string sourceip = _interfaces.Where(q => q.parentid == _alert.deviceid).FirstOrDefault()?.ipaddress;
            string destinationip = _interfaces.Where(q => q.parentid == _alert.targetdeviceid).FirstOrDefault()?.ipaddress;

            // These locals gather the outcome of whichever branch fires. They stay at their empty
            // defaults when no threshold is crossed, and the log item below is built from them
            // either way.
            string LoggingMessage = "";
            int status = 0;
            string statuslevel = "";
            bool writelog = false;
            bool weHaveAlert = false;

            // Finds the newest log for this endpoint by createdate. It matches on endpointid
            // alone, so any earlier log for the endpoint counts, whatever alert wrote it. Its
            // status string decides below whether a new outcome is only a change between Warning
            // and Critical.
            var lastEvent = RennerenLogsRepository.Instance.All().Where(q => q.endpointid == _alert.endpointid).OrderByDescending(o => o.createdate).FirstOrDefault();
            bool isHaveLastEvent = false;

            // With no earlier log, the branches use the first-time rules, where any value at or
            // above the warning threshold raises an alert.
            if (lastEvent != null)
            {
                isHaveLastEvent = true;
            }

            // Inbound latency: the endpoint's listenports row gives the local port. The inbound
            // connection is matched on local address = source IP, remote address = target IP and
            // that local port. The first connectiondetails row under that connection supplies the
            // latency to compare.
            if (_alert.alerttypeid == (int)Enums.eAlertType.ConnectionLatencyIn)
            {
                // If no listenports row has this id, localport is null and the connection query
                // looks for localport=''.
                var localport = (from c in DTOs.GetGenericTypeRepository<listenports>(string.Format("SELECT * FROM listenports where id ='{0}'", SqlValue(_alert.endpointid)), 1) select c).FirstOrDefault()?.localport;
          
                // Every value placed inside the quoted SQL literals goes through SqlValue first,
                // which doubles any single quote in it.
                var connectionIn= (from c in DTOs.GetGenericTypeRepository<connections>("select * from connections where localaddress='" + SqlValue(sourceip) + "' and remoteaddress='" + SqlValue(destinationip) + "' and localport='" + SqlValue(localport) + "' and direction='in'", 1) select c).FirstOrDefault();
                // If no connection matches, the branch ends with every flag still false, so only
                // the unused log item is built.
                if (connectionIn != null)
                {
                    var d = (from c in DTOs.GetGenericTypeRepository<connectiondetails>(string.Format("select * from connectiondetails where parentid='{0}' ", SqlValue(connectionIn.id)), 1) select c).FirstOrDefault();
                    // First-time rule with no earlier log. Example with warning 100 and critical
                    // 200: latency 250 gives Critical, 150 gives Warning, and 90 gives nothing.
                    if (!isHaveLastEvent)
                    {
                        if (d != null)
                        {
                            // Critical is tested first, so a value above both thresholds is
                            // reported once, as Critical.
                            if (d.latency >= _alert.criticalthreshold)
                            {
                                LoggingMessage = sourceip + ":" + localport + " < " + destinationip + " - " + d.latency.ToString() + "  (Connection Latency In) is above the critical limit of " + _alert.criticalthreshold.ToString() + "  in Connection Latency In.";
                                status = (int)Enums.eEventStatus.Critical;
                                statuslevel = "Critical";
                                // The counters are set to exactly 1 and 0 and saved at once,
                                // before the log is written. A failure in logging or mail later
                                // still leaves the alert row updated.
                                _alert.criticalcount = 1;
                                _alert.warningcount = 0;
                                AlertRepository.Instance.Update(_alert);
                                writelog = true;
                                weHaveAlert = true;
                            }
                            else if (d.latency >= _alert.warningthreshold)
                            {
                                LoggingMessage = sourceip + ":" + localport + " < " + destinationip + " - " + d.latency.ToString() + " % (Connection Latency In) is above the warning limit of " + _alert.warningthreshold.ToString() + " % in Connection Latency In.";
                                status = (int)Enums.eEventStatus.Warning;
                                statuslevel = "Warning";
                                _alert.criticalcount = 0;
                                _alert.warningcount = 1;
                                AlertRepository.Instance.Update(_alert);
                                writelog = true;
                                weHaveAlert = true;
                            }
                        }
                    }
                    else if (d != null)
                    {
                        // The comparison is an exact, case-sensitive match on the stored status
                        // text "Warning" or "Critical". Any other stored status blocks both
                        // changes in this part.
                        if (d.latency >= _alert.criticalthreshold && lastEvent.status == "Warning")
                        {
                            LoggingMessage = sourceip + ":" + localport + " < " + destinationip + " - " + d.latency.ToString() + "  (Connection Latency In) is above the critical limit of " + _alert.criticalthreshold.ToString() + "  in Connection Latency In.";
                            status = (int)Enums.eEventStatus.Critical;
                            statuslevel = "Critical";
                            _alert.criticalcount = 1;
                            _alert.warningcount = 0;
                            AlertRepository.Instance.Update(_alert);
                            writelog = true;
                            weHaveAlert = true;
                        }
                        else if (d.latency >= _alert.warningthreshold && d.latency < _alert.criticalthreshold && lastEvent.status == "Critical")
                        {
                            LoggingMessage = sourceip + ":" + localport + " < " + destinationip + " - " + d.latency.ToString() + " % (Connection Latency In) is above the warning limit of " + _alert.warningthreshold.ToString() + " % in Connection Latency In.";
                            status = (int)Enums.eEventStatus.Warning;
                            statuslevel = "Warning";
                            _alert.criticalcount = 0;
                            _alert.warningcount = 1;
                            AlertRepository.Instance.Update(_alert);
                            writelog = true;
                            weHaveAlert = true;
                        }
                    }
                }
            }
            else if (_alert.alerttypeid == (int)Enums.eAlertType.ConnectionLatencyOut)
            {
                // The port comes from the same listenports row as in the inbound branches, but it
                // is matched against the connection's remote port below.
                var remoteport = (from c in DTOs.GetGenericTypeRepository<listenports>(string.Format("SELECT * FROM listenports where id ='{0}'", SqlValue(_alert.endpointid)), 1) select c).FirstOrDefault()?.localport;
      
                var connectionOut = (from c in DTOs.GetGenericTypeRepository<connections>("select * from connections where localaddress='" + SqlValue(sourceip) + "' and remoteaddress='" + SqlValue(destinationip) + "' and remoteport='" + SqlValue(remoteport) + "' and direction='out'", 1) select c).FirstOrDefault();
                if (connectionOut != null)
                {
                    var d = (from c in DTOs.GetGenericTypeRepository<connectiondetails>(string.Format("select * from connectiondetails where parentid='{0}' ", SqlValue(connectionOut.id)), 1) select c).FirstOrDefault();
                    // Same first-time rule as inbound: Critical first, then Warning, with no
                    // earlier log for the endpoint.
                    if (!isHaveLastEvent)
                    {
                        if (d != null)
                        {
                            if (d.latency >= _alert.criticalthreshold)
                            {
                                LoggingMessage = sourceip + ":" + remoteport + " < " + destinationip + " - " + d.latency.ToString() + "  (Connection Latency Out) is above the critical limit of " + _alert.criticalthreshold.ToString() + "  in Connection Latency Out.";
                                status = (int)Enums.eEventStatus.Critical;
                                statuslevel = "Critical";
                                _alert.criticalcount = 1;
                                _alert.warningcount = 0;
                                AlertRepository.Instance.Update(_alert);
                                writelog = true;
                                weHaveAlert = true;
                            }
                            else if (d.latency >= _alert.warningthreshold)
                            {
                                LoggingMessage = sourceip + ":" + remoteport + " < " + destinationip + " - " + d.latency.ToString() + " % (Connection Latency Out) is above the warning limit of " + _alert.warningthreshold.ToString() + " % in Connection Latency Out.";
                                status = (int)Enums.eEventStatus.Warning;
                                statuslevel = "Warning";
                                _alert.criticalcount = 0;
                                _alert.warningcount = 1;
                                AlertRepository.Instance.Update(_alert);
                                writelog = true;
                                weHaveAlert = true;
                            }
                        }
                    }
                    else if (d != null)
                    {
                        if (d.latency >= _alert.criticalthreshold && lastEvent.status == "Warning")
                        {
                            LoggingMessage = sourceip + ":" + remoteport + " < " + destinationip + " - " + d.latency.ToString() + "  (Connection Latency Out) is above the critical limit of " + _alert.criticalthreshold.ToString() + "  in Connection Latency Out.";
                            status = (int)Enums.eEventStatus.Critical;
                            statuslevel = "Critical";
                            _alert.criticalcount = 1;
                            _alert.warningcount = 0;
                            AlertRepository.Instance.Update(_alert);
                            writelog = true;
                            weHaveAlert = true;

                        }
                        else if (d.latency >= _alert.warningthreshold && d.latency < _alert.criticalthreshold && lastEvent.status == "Critical")
                        {
                            LoggingMessage = sourceip + ":" + remoteport + " < " + destinationip + " - " + d.latency.ToString() + " % (Connection Latency Out) is above the warning limit of " + _alert.warningthreshold.ToString() + " % in Connection Latency Out.";
                            status = (int)Enums.eEventStatus.Warning;
                            statuslevel = "Warning";
                            _alert.criticalcount = 0;
                            _alert.warningcount = 1;
                            AlertRepository.Instance.Update(_alert);
                            writelog = true;
                            weHaveAlert = true;

                        }
                    }
                }
            }
            else if (_alert.alerttypeid == (int)Enums.eAlertType.ConnectionDurationIn)
            {
                var localport = (from c in DTOs.GetGenericTypeRepository<listenports>(string.Format("SELECT * FROM listenports where id ='{0}'", SqlValue(_alert.endpointid)), 1) select c).FirstOrDefault()?.localport;
               
                var connectionIn = (from c in DTOs.GetGenericTypeRepository<connections>("select * from connections where localaddress='" + SqlValue(sourceip) + "' and remoteaddress='" + SqlValue(destinationip) + "' and localport='" + SqlValue(localport) + "' and direction='in'", 1) select c).FirstOrDefault();
                if (connectionIn != null)
                {
                    var d = (from c in DTOs.GetGenericTypeRepository<connectiondetails>(string.Format("select * from connectiondetails where parentid='{0}' ", SqlValue(connectionIn.id)), 1) select c).FirstOrDefault();
                    // No earlier log: with warning 60 and critical 120, a duration of 90 gives
                    // Warning and 130 gives Critical.
                    if (!isHaveLastEvent)
                    {
                        if (d != null)
                        {
                            if (d.duration >= _alert.criticalthreshold)
                            {
                                LoggingMessage = sourceip + ":" + localport + " < " + destinationip + " - " + d.duration.ToString() + "  (Connection Duration In) is above the critical limit of " + _alert.criticalthreshold.ToString() + "  in Connection Duration In.";
                                status = (int)Enums.eEventStatus.Critical;
                                statuslevel = "Critical";
                                _alert.criticalcount = 1;
                                _alert.warningcount = 0;
                                AlertRepository.Instance.Update(_alert);
                                writelog = true;
                                weHaveAlert = true;
                            }
                            else if (d.duration >= _alert.warningthreshold)
                            {
                                LoggingMessage = sourceip + ":" + localport + " < " + destinationip + " - " + d.duration.ToString() + " % (Connection Duration In) is above the warning limit of " + _alert.warningthreshold.ToString() + " % in Connection Duration In.";
                                status = (int)Enums.eEventStatus.Warning;
                                statuslevel = "Warning";
                                _alert.criticalcount = 0;
                                _alert.warningcount = 1;
                                AlertRepository.Instance.Update(_alert);
                                writelog = true;
                                weHaveAlert = true;
                            }
                        }
                    }
                    else if (d != null)
                    {
                        if (d.duration >= _alert.criticalthreshold && lastEvent.status == "Warning")
                        {
                            LoggingMessage = sourceip + ":" + localport + " < " + destinationip + " - " + d.duration.ToString() + "  (Connection Duration In) is above the critical limit of " + _alert.criticalthreshold.ToString() + "  in Connection Duration In.";
                            status = (int)Enums.eEventStatus.Critical;
                            statuslevel = "Critical";
                            _alert.criticalcount = 1;
                            _alert.warningcount = 0;
                            AlertRepository.Instance.Update(_alert);
                            writelog = true;
                            weHaveAlert = true;

                        }
                        else if (d.duration >= _alert.warningthreshold && d.duration < _alert.criticalthreshold && lastEvent.status == "Critical")
                        {
                            LoggingMessage = sourceip + ":" + localport + " < " + destinationip + " - " + d.duration.ToString() + " % (Connection Duration In) is above the warning limit of " + _alert.warningthreshold.ToString() + " % in Connection Duration In.";
                            status = (int)Enums.eEventStatus.Warning;
                            statuslevel = "Warning";
                            _alert.criticalcount = 0;
                            _alert.warningcount = 1;
                            AlertRepository.Instance.Update(_alert);
                            writelog = true;
                            weHaveAlert = true;

                        }
                    }
                }
            }
            else if (_alert.alerttypeid == (int)Enums.eAlertType.ConnectionDurationOut)
            {
                var remoteport = (from c in DTOs.GetGenericTypeRepository<listenports>(string.Format("SELECT * FROM listenports where id ='{0}'", SqlValue(_alert.endpointid)), 1) select c).FirstOrDefault()?.localport;
         
                var connectionOut =(from c in DTOs.GetGenericTypeRepository<connections>("select * from connections where localaddress='" + SqlValue(sourceip) + "' and remoteaddress='" + SqlValue(destinationip) + "' and remoteport='" + SqlValue(remoteport) + "' and direction='out'", 1) select c).FirstOrDefault();
                if (connectionOut != null)
                {
                    var d = (from c in DTOs.GetGenericTypeRepository<connectiondetails>(string.Format("select * from connectiondetails where parentid='{0}' ", SqlValue(connectionOut.id)), 1) select c).FirstOrDefault();
                    // First-time rule: Critical is tested before Warning.
                    if (!isHaveLastEvent)
                    {
                        if (d != null)
                        {
                            if (d.duration >= _alert.criticalthreshold)
                            {
                                LoggingMessage = sourceip + ":" + remoteport + " < " + destinationip + " - " + d.duration.ToString() + "  (Connection Duration Out) is above the critical limit of " + _alert.criticalthreshold.ToString() + "  in Connection Duration Out.";
                                status = (int)Enums.eEventStatus.Critical;
                                statuslevel = "Critical";
                                _alert.criticalcount = 1;
                                _alert.warningcount = 0;
                                AlertRepository.Instance.Update(_alert);
                                writelog = true;
                                weHaveAlert = true;
                            }
                            else if (d.duration >= _alert.warningthreshold)
                            {
                                LoggingMessage = sourceip + ":" + remoteport + " < " + destinationip + " - " + d.duration.ToString() + " % (Connection Duration Out) is above the warning limit of " + _alert.warningthreshold.ToString() + " % in Connection Duration Out.";
                                status = (int)Enums.eEventStatus.Warning;
                                statuslevel = "Warning";
                                _alert.criticalcount = 0;
                                _alert.warningcount = 1;
                                AlertRepository.Instance.Update(_alert);
                                writelog = true;
                                weHaveAlert = true;

                            }
                        }
                    }
                    else if (d != null)
                    {
                        if (d.duration >= _alert.criticalthreshold && lastEvent.status == "Warning")
                        {
                            LoggingMessage = sourceip + ":" + remoteport + " < " + destinationip + " - " + d.duration.ToString() + "  (Connection Duration Out) is above the critical limit of " + _alert.criticalthreshold.ToString() + "  in Connection Duration Out.";
                            status = (int)Enums.eEventStatus.Critical;
                            statuslevel = "Critical";
                            _alert.criticalcount = 1;
                            _alert.warningcount = 0;
                            AlertRepository.Instance.Update(_alert);
                            writelog = true;
                            weHaveAlert = true;

                        }
                        else if (d.duration >= _alert.warningthreshold && d.duration < _alert.criticalthreshold && lastEvent.status == "Critical")
                        {
                            LoggingMessage = sourceip + ":" + remoteport + " < " + destinationip + " - " + d.duration.ToString() + " % (Connection Duration Out) is above the warning limit of " + _alert.warningthreshold.ToString() + " % in Connection Duration Out.";
                            status = (int)Enums.eEventStatus.Warning;
                            statuslevel = "Warning";
                            _alert.criticalcount = 0;
                            _alert.warningcount = 1;
                            AlertRepository.Instance.Update(_alert);
                            writelog = true;
                            weHaveAlert = true;

                        }
                    }
                }
            }
            else if (_alert.alerttypeid == (int)Enums.eAlertType.ConnectionDataIn)
            {
                var localport = (from c in DTOs.GetGenericTypeRepository<listenports>(string.Format("SELECT * FROM listenports where id ='{0}'", SqlValue(_alert.endpointid)), 1) select c).FirstOrDefault()?.localport;
                var connectionIn = (from c in DTOs.GetGenericTypeRepository<connections>("select * from connections where localaddress='" + SqlValue(sourceip) + "' and remoteaddress='" + SqlValue(destinationip) + "' and localport='" + SqlValue(localport) + "' and direction='in'", 1) select c).FirstOrDefault();
                if (connectionIn != null)
                {
                    var d = (from c in DTOs.GetGenericTypeRepository<connectiondetails>(string.Format("select * from connectiondetails where parentid='{0}' ", SqlValue(connectionIn.id)), 1) select c).FirstOrDefault();
                    // No earlier log: any rxbytes at or above the warning threshold raises Warning
                    // or Critical.
                    if (!isHaveLastEvent)
                    {
                        if (d != null)
                        {
                            if (d.rxbytes >= _alert.criticalthreshold)
                            {
                                LoggingMessage = sourceip + ":" + localport + " < " + destinationip + " - " + d.rxbytes.ToString() + "  (Connection  Data In) is above the critical limit of " + _alert.criticalthreshold.ToString() + "  in Connection  Data In.";
                                status = (int)Enums.eEventStatus.Critical;
                                statuslevel = "Critical";
                                _alert.criticalcount = 1;
                                _alert.warningcount = 0;
                                AlertRepository.Instance.Update(_alert);
                                writelog = true;
                                weHaveAlert = true;
                            }
                            else if (d.rxbytes >= _alert.warningthreshold)
                            {
                                LoggingMessage = sourceip + ":" + localport + " < " + destinationip + " - " + d.rxbytes.ToString() + " % (Connection  Data In) is above the warning limit of " + _alert.warningthreshold.ToString() + " % in Connection  Data In.";
                                status = (int)Enums.eEventStatus.Warning;
                                statuslevel = "Warning";
                                _alert.criticalcount = 0;
                                _alert.warningcount = 1;
                                AlertRepository.Instance.Update(_alert);
                                writelog = true;
                                weHaveAlert = true;
                            }
                        }
                    }
                    else if (d != null)
                    {
                        if (d.rxbytes >= _alert.criticalthreshold && lastEvent.status == "Warning")
                        {
                            LoggingMessage = sourceip + ":" + localport + " < " + destinationip + " - " + d.rxbytes.ToString() + "  (Connection  Data In) is above the critical limit of " + _alert.criticalthreshold.ToString() + "  in Connection  Data In.";
                            status = (int)Enums.eEventStatus.Critical;
                            statuslevel = "Critical";
                            _alert.criticalcount = 1;
                            _alert.warningcount = 0;
                            AlertRepository.Instance.Update(_alert);
                            writelog = true;
                            weHaveAlert = true;

                        }
                        else if (d.rxbytes >= _alert.warningthreshold && d.rxbytes < _alert.criticalthreshold && lastEvent.status == "Critical")
                        {
                            LoggingMessage = sourceip + ":" + localport + " < " + destinationip + " - " + d.rxbytes.ToString() + " % (Connection  Data In) is above the warning limit of " + _alert.warningthreshold.ToString() + " % in Connection  Data In.";
                            status = (int)Enums.eEventStatus.Warning;
                            statuslevel = "Warning";
                            _alert.criticalcount = 0;
                            _alert.warningcount = 1;
                            AlertRepository.Instance.Update(_alert);
                            writelog = true;
                            weHaveAlert = true;

                        }
                    }
                }
            }
            else if (_alert.alerttypeid == (int)Enums.eAlertType.ConnectionDataOut)
            {
                var remoteport = (from c in DTOs.GetGenericTypeRepository<listenports>(string.Format("SELECT * FROM listenports where id ='{0}'", SqlValue(_alert.endpointid)), 1) select c).FirstOrDefault()?.localport;

                var connectionOut = (from c in DTOs.GetGenericTypeRepository<connections>("select * from connections where localaddress='" + SqlValue(sourceip) + "' and remoteaddress='" + SqlValue(destinationip) + "' and remoteport='" + SqlValue(remoteport) + "' and direction='out'", 1) select c).FirstOrDefault();
                if (connectionOut != null)
                {
                    var d = (from c in DTOs.GetGenericTypeRepository<connectiondetails>(string.Format("select * from connectiondetails where parentid='{0}' ", SqlValue(connectionOut.id)), 1) select c).FirstOrDefault();
                    // First-time rule on txbytes: Critical first, then Warning.
                    if (!isHaveLastEvent)
                    {
                        if (d != null)
                        {
                            if (d.txbytes >= _alert.criticalthreshold)
                            {
                                LoggingMessage = sourceip + ":" + remoteport + " < " + destinationip + " - " + d.txbytes.ToString() + "  (Connection  Data Out) is above the critical limit of " + _alert.criticalthreshold.ToString() + "  in Connection  Data Out.";
                                status = (int)Enums.eEventStatus.Critical;
                                statuslevel = "Critical";
                                _alert.criticalcount = 1;
                                _alert.warningcount = 0;
                                AlertRepository.Instance.Update(_alert);
                                writelog = true;
                                weHaveAlert = true;
                            }
                            else if (d.txbytes >= _alert.warningthreshold)
                            {
                                LoggingMessage = sourceip + ":" + remoteport + " < " + destinationip + " - " + d.txbytes.ToString() + " % (Connection  Data Out) is above the warning limit of " + _alert.warningthreshold.ToString() + " % in Connection  Data Out.";
                                status = (int)Enums.eEventStatus.Warning;
                                statuslevel = "Warning";
                                _alert.criticalcount = 0;
                                _alert.warningcount = 1;
                                AlertRepository.Instance.Update(_alert);
                                writelog = true;
                                weHaveAlert = true;

                            }
                        }
                    }
                    else if (d != null)
                    {
                        if (d.txbytes >= _alert.criticalthreshold && lastEvent.status == "Warning")
                        {
                            LoggingMessage = sourceip + ":" + remoteport + " < " + destinationip + " - " + d.txbytes.ToString() + "  (Connection  Data Out) is above the critical limit of " + _alert.criticalthreshold.ToString() + "  in Connection  Data Out.";
                            status = (int)Enums.eEventStatus.Critical;
                            statuslevel = "Critical";
                            _alert.criticalcount = 1;
                            _alert.warningcount = 0;
                            AlertRepository.Instance.Update(_alert);
                            writelog = true;
                            weHaveAlert = true;

                        }
                        else if (d.txbytes >= _alert.warningthreshold && d.txbytes < _alert.criticalthreshold && lastEvent.status == "Critical")
                        {
                            LoggingMessage = sourceip + ":" + remoteport + " < " + destinationip + " - " + d.txbytes.ToString() + " % (Connection  Data Out) is above the warning limit of " + _alert.warningthreshold.ToString() + " % in Connection  Data Out.";
                            status = (int)Enums.eEventStatus.Warning;
                            statuslevel = "Warning";
                            _alert.criticalcount = 0;
                            _alert.warningcount = 1;
                            AlertRepository.Instance.Update(_alert);
                            writelog = true;
                            weHaveAlert = true;

                        }
                    }
                }
            }

            // Built on every call that passes the type check, even when nothing will be written.
            // Its status and description are empty unless a branch fired. The host name comes from
            // _allDevices and is null when no device has the alert's deviceid. The endpoint name
            // joins the two IPs, which may be empty.
            helioslogs logItem = new helioslogs()
            {
                alertid = _alert.id,
                logtypeid = 3,
                logtypename = "Alert",
                itemid = _alert.deviceid,
                itemname = _allDevices.Where(q => q.id == _alert.deviceid).FirstOrDefault()?.hostname,
                endpointid = _alert.endpointid,
                endpointname = sourceip + " - " + destinationip,
                description = LoggingMessage,
                severityid = status,
                status = statuslevel,
                createdate = DateTime.Now,
                logdata = ""
            };

            // The log is written only when a branch set writelog. A call that crosses no
            // threshold, or repeats the previous level, leaves no trace.
            if (writelog == true)
            {
                Logger.writeLog(logItem);
            }

            // Every branch that sets writelog also sets weHaveAlert, so a mail is only sent after
            // a log write. A null _mailsettings still allows the log but skips the mail.
            if (weHaveAlert == true && _mailsettings != null)
            {
                // The body repeats the device, endpoint, severity and date from the log item. The
                // date is the local-time createdate set above.
                var emailBody = "Device: " + logItem.itemname + "\n" +
                                "Endpoint: " + logItem.endpointname + "\n" +
                                "Severity: " + logItem.status + "\n" +
                                "Date: " + logItem.createdate.ToString() + "\n";

                // The settings' config text is parsed with Newtonsoft.Json into a dynamic object.
                // It must supply host, port, username and password, read by these names. port is
                // assigned to an int, so it has to convert to a number.
                dynamic jsonObject = JsonConvert.DeserializeObject(_mailsettings.config);
                string host = jsonObject.host;
                int port = jsonObject.port;
                string username = jsonObject.username;
                string password = jsonObject.password;
                // The recipient is the alert's own emailaddres field, and the detailed
                // LoggingMessage is passed along with the short body.
                MailSender.SendMail(host, username, password, _alert.emailaddres, port, LoggingMessage, emailBody);
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal; for example
        /// a'b becomes a''b. Any object is turned into text with ToString first. Null gives null,
        /// which the callers' concatenation treats as an empty string.
        /// </summary>
        private static string SqlValue(object value)
        {
            return value?.ToString().Replace("'", "''");
        }
    }
}
