using Elasticsearch.Net;
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository;
using Nest;
using System.Data;
using System.Management;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Xml.XPath;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Security.AccessControl;
using System.Security;
using ParameterDirection = System.Data.ParameterDirection;
using System.Security.Principal;
using Newtonsoft.Json.Serialization;
namespace Renneren.Platform.Common.Library.Utilities
{
    class RennerenHelper
    {

        public RennerenHelper() { }


    }

}
