using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Renneren.Platform.AlertService.Utils
{
    public static class ServiceAlert
    {
        public static void Start(alerts _alert, setting _mailsettings,List<devices> _allDevices)
        {
            if (_alert != null)
            {
                if (_alert.alerttypeid == 10)
                {
                    var deviceService = DTOs.GetGenericTypeRepository<deviceservices>(String.Format("select * from deviceservices where id='{0}' and parentid='{1}'", EscapeSqlValue(_alert.endpointid), EscapeSqlValue(_alert.deviceid)), 1)?.FirstOrDefault();
                    if (deviceService != null)
                    {
                        string alertSubject = "";
                        int severityid = 0;
                        string status = "";
                        bool writelog = false;
                        bool sendmail = false;

                        var lastlog = RennerenLogsRepository.Instance.All().Where(q => q.endpointid == _alert.endpointid).OrderByDescending(o => o.createdate).FirstOrDefault();
                        bool haslastlog = false;

                        if (lastlog != null)
                            haslastlog = true;

                        TimeSpan diff = DateTime.Now - deviceService.updatedate;                        

                        if (haslastlog == false)
                        {
                            if (diff.TotalMinutes >= 6)
                            {
                                //x minutes gectiyse logla ve mail at.
                                alertSubject = "Status has changed (Down)";
                                severityid = 5;
                                status = "Down";
                                writelog = true;
                                sendmail = true;
                            }
                        }
                        else
                        {
                            if (diff.TotalMinutes >= 6 && _alert.isnorepeat == false && lastlog.status == "Down")
                            {
                                alertSubject = "Status has changed (Down)";
                                severityid = 5;
                                status = "Down";
                                writelog = false;

                                if ((diff.TotalMinutes % _alert.repeatevery) < 1)
                                {
                                    sendmail = true;

                                }
                                else
                                {
                                    sendmail = false;
                                }
                            }
                            //Önceki durum düzelmiş ise ve önceki mail down ise mail at.
                            else if (diff.TotalMinutes < 6 && lastlog.status != "Up")
                            {
                                alertSubject = "Status has changed (Up)";
                                severityid = 4;
                                status = "Up";
                                writelog = true;
                                sendmail = true;
                            }
                            //Önceki durum hata vermiş ise ve önceki mail up ise mail at.
                            else if (diff.TotalMinutes >= 6 && lastlog.status == "Up")
                            {
                                alertSubject = "Status has changed (Down)";
                                severityid = 5;
                                status = "Down";
                                writelog = true;
                                sendmail = true;
                            }                            
                        }
                        
                        helioslogs log = new helioslogs();
                        log.alertid = _alert.id;
                        log.logtypeid = 3;
                        log.logtypename = "Alert";
                        log.itemid = _alert.deviceid;
                        log.itemname = _allDevices.Where(q => q.id == _alert.deviceid).FirstOrDefault()?.hostname;
                        log.endpointid = _alert.endpointid;
                        log.endpointname = deviceService.servicename;
                        log.description = alertSubject;
                        log.severityid = severityid;
                        log.status = status;
                        log.createdate = DateTime.Now;
                        log.logdata = "";                       

                        if (writelog == true)
                        {
                            Logger.writeLog(log);
                        }

                        if (sendmail == true && _mailsettings != null)
                        {
                            var emailBody = "Device: " + log.itemname +"\n" +
                            "Endpoint: "+  log.endpointname+"\n"+
                            "Severity: " + log.status+"\n" +
                            "Date: " + log.createdate.ToString() + "\n";

                            dynamic jsonObject = JsonConvert.DeserializeObject(_mailsettings.config);
                            string host = jsonObject.host;
                            int port = jsonObject.port;
                            string username = jsonObject.username;
                            string password = jsonObject.password;
                            MailSender.SendMail(host, username, password, _alert.emailaddres, port, alertSubject, emailBody);
                        }
                    }
                }
            }
        }

        private static string EscapeSqlValue(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }
    }
}
