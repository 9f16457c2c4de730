/*
 * Defines the four data-contract result objects returned by the service operations. Each is
 * serialized with an empty namespace and members in a fixed order that starts with ResponseCode.
 * Every field is a string, and each constructor presets ResponseCode to "0". The two start-work
 * results also zero ID and RecordCount, while the two lookup results echo the caller's ID and
 * record number. The two-letter Header constants carry no DataMember attribute, so they are not
 * serialized.
 */
namespace TELRIVIA.MLV5.MLWebAPI
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// An empty Namespace and an explicit Name fix the element names clients see, independent of
    /// the CLR namespace.
    /// </summary>
    [DataContract(Namespace = "", Name = "OutputResult")]
    public class OutputResult
    {
        public const string Header = "OP";
        string _responseCode;
        string _id;
        string _recordCount;

        public OutputResult()
        {
            // Calling 0.ToString with invariant culture yields "0", so an untouched result reports
            // code 0 with ID and count zero.
            _responseCode = 0.ToString(CultureInfo.InvariantCulture);
            _id = 0.ToString(CultureInfo.InvariantCulture);
            _recordCount = 0.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The Order values fix the serialized element sequence as ResponseCode, ID, then
        /// RecordCount.
        /// </summary>
        [DataMember(Order = 1)]
        public string ResponseCode
        {
            get { return _responseCode; }
            set { _responseCode = value; }
        }

        [DataMember(Order = 2)]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        [DataMember(Order = 3)]
        public string RecordCount
        {
            get { return _recordCount; }
            set { _recordCount = value; }
        }
    }

    [DataContract(Namespace = "", Name = "GetStatusResult")]
    public class GetStatusResult
    {
        public const string Header = "GS";
        string _responseCode;
        string _id;
        string _recordNo;

        /// <summary>
        /// id and recordNo are stored as given, including null or empty values.
        /// </summary>
        public GetStatusResult(string id, string recordNo)
        {
            _responseCode = 0.ToString(CultureInfo.InvariantCulture);
            _id = id;
            _recordNo = recordNo;
        }

        [DataMember(Order = 1)]
        public string ResponseCode
        {
            get { return _responseCode; }
            set { _responseCode = value; }
        }

        [DataMember(Order = 2)]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        [DataMember(Order = 3)]
        public string RecordNo
        {
            get { return _recordNo; }
            set { _recordNo = value; }
        }
    }

    [DataContract(Namespace = "", Name = "MakeCommandResult")]
    public class MakeCommandResult
    {
        public const string Header = "MC";
        public const string BinaryMessage = "C0";
        string _responseCode;
        string _id;
        string _recordCount;

        public MakeCommandResult()
        {
            _responseCode = 0.ToString(CultureInfo.InvariantCulture);
            _id = 0.ToString(CultureInfo.InvariantCulture);
            _recordCount = 0.ToString(CultureInfo.InvariantCulture);
        }

        [DataMember(Order = 1)]
        public string ResponseCode
        {
            get { return _responseCode; }
            set { _responseCode = value; }
        }

        [DataMember(Order = 2)]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        [DataMember(Order = 3)]
        public string RecordCount
        {
            get { return _recordCount; }
            set { _recordCount = value; }
        }
    }

    [DataContract(Namespace = "", Name = "GetCommandResult")]
    public class GetCommandResult
    {
        public const string Header = "GC";
        string _responseCode;
        string _id;
        string _recordNo;
        string _command;

        public GetCommandResult(string id, string recordNo)
        {
            _responseCode = 0.ToString(CultureInfo.InvariantCulture);
            _id = id;
            _recordNo = recordNo;
            // Command starts as a single space rather than empty, which matches what the setter
            // substitutes.
            _command = " ";
        }

        [DataMember(Order = 1)]
        public string ResponseCode
        {
            get { return _responseCode; }
            set { _responseCode = value; }
        }

        [DataMember(Order = 2)]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        [DataMember(Order = 3)]
        public string RecordNo
        {
            get { return _recordNo; }
            set { _recordNo = value; }
        }

        [DataMember(Order = 4)]
        public string Command
        {
            get { return _command; }
            // Null or empty input is stored as one space, so after construction or any set Command
            // is never null or empty; setting "" yields " ".
            set { _command = string.IsNullOrEmpty(value) ? " " : value; }
        }
    }
}
