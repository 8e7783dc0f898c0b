/*
 * Holds the outcome of a server registration, with a type, a message and an IP address, and maps
 * to a Result element for XmlSerializer. That serializer needs the parameterless constructor and
 * public setters.
 */
using System;
using System.Xml.Serialization;

namespace Elsalix.PowerView.Connections
{
    [XmlRoot("Result")]
    public class ServerRegistrationResult : IServerRegistrationResult
    {
        private ResultType _type;
        private string _ip;
        private string _message;

        public ResultType Type { get => _type; set => _type = value; }

        public string Ip { get => _ip; set => _ip = value; }

        /// <summary>
        /// Defaults to ResultType.Unknown with an empty message and IP.
        /// </summary>
        public ServerRegistrationResult() : this(ResultType.Unknown, "", "") { }

        public ServerRegistrationResult(ResultType type, String message):this(type, message, "")
        {
        }

        public ServerRegistrationResult(ResultType type, string message, string ip)
        {
            _type = type;
            _ip = ip;
            _message = message;
        }

        public string Message { get => _message; set => _message = value; }

        public override string ToString()
        {
            // The IP is left out, so a default instance prints "Result type=Unknown, message=".
            return "Result type=" + _type.ToString() + ", message=" + (Message == null ? "null" : Message); 
        }
        
    }
}
