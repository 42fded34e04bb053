/*
 * Bit stores one binary digit, and FromInt and FromBitArr convert between 0 to 255 and eight Bits
 * ordered most significant first. The structs are plain value shapes: Service nests in Port, and
 * Ports, ExtraPorts and Os matches nest in Host. Target flattens one or many addresses into a
 * single space-separated string.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;

namespace Renneren.Platform.Common.Library.Discovery
{
    public class Bit
    {
        private int value;
        public int Value
        {
            get { return value; }
            set
            {
                // The setter silently ignores anything but 0 or 1 and keeps the old value, while
                // the constructor does no such check.
                if (value != 1 && value != 0) return;
                this.value = value;
            }
        }
        public Bit(int value)
        {
            this.value = value;
        }
        public static Bit[] FromInt(int value)
        {
            // Out-of-range input yields null rather than an exception, so callers must check for
            // it.
            if (value < 0 || value > 255) return null;
            var output = new Bit[8];
            string outp = Convert.ToString(value, 2);
            // Convert gives only the significant digits, so the string is padded with zeros to
            // eight: 5 gives "101", then "00000101".
            if (outp.Length < 8)
            {
                string v = "";
                for (int i = 0; i <= ((8 - (outp.Length)) - 1); i++)
                {
                    v = v + "0";
                }

                v = v + outp;
                outp = v;
            }
            for (var i = 0; i <= outp.Length - 1; i++)
            {
                output[i] = new Bit(int.Parse(outp[i].ToString()));
            }
            return output;
        }
        /// <summary>
        /// Reads the bits most significant first and parses them in base 2, so 0,0,0,0,0,1,0,1
        /// gives "00000101", which is 5. This reverses FromInt.
        /// </summary>
        public static int FromBitArr(Bit[] arr)
        {
            var bits = string.Empty;
            for (var i = 0; i <= arr.Length - 1; i++)
            {
                bits += arr[i].value.ToString();
            }
            return Convert.ToInt32(bits, 2);
        }
    }
    public struct Service
    {
        public string Name { get; set; }
        public string Product { get; set; }
        public string Os { get; set; }
        public string Version { get; set; }
        public string ExtraInfo { get; set; }
    }
    /// <summary>
    /// Service is a struct, so port.Service.Name cannot be assigned in place; copy the Service,
    /// change it and reassign the whole value.
    /// </summary>
    public struct Port
    {
        public int PortNumber { get; set; }
        public ProtocolType Protocol { get; set; }
        public bool Filtered { get; set; }
        public string State { get; set; }
        public Service Service { get; set; }
    }
    public struct ExtraPorts
    {
        public int Count { get; set; }
        public string State { get; set; }
    }
    public struct Os
    {
        public int Certainty { get; set; }
        public string Name { get; set; }
        public string Family { get; set; }
        public string Generation { get; set; }
    }
    public struct Host
    {
        public IPAddress Address { get; set; }
        public IEnumerable<string> Hostnames { get; set; }
        public IEnumerable<string> Mac { get; set; }
        public IEnumerable<Port> Ports { get; set; }
        public IEnumerable<ExtraPorts> ExtraPorts { get; set; }
        public IEnumerable<Os> OsMatches { get; set; }
    }

    /// <summary>
    /// Multiple addresses are joined with single spaces. A default Target has a null _target, so
    /// ToString returns null.
    /// </summary>
    public struct Target
    {
        private readonly string _target;
        public Target(string target) => _target = target;
        public Target(IPAddress target) => _target = target.ToString();
        public Target(IEnumerable<IPAddress> target) => _target = string.Join(" ", target);
        public Target(IEnumerable<string> targets) => _target = string.Join(" ", targets);
        public override string ToString() => _target;
    }
    public class NdiffException : ApplicationException
    {
            public NdiffException(string ex) : base(ex) { }
    }
}
