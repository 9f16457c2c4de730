/*
 * Holds the XML reply of the GetCommand operation: a response code, the request's ID and record
 * number, and the command text taken from the fifth field of the MLWatch reply. The constructor
 * copies the request's ID and record number and sets the code to "0", so a failed exchange still
 * returns the values that were asked for. Header is the first field of both the request message
 * and the reply message.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace TELRIVIA.MLV6.MLWebAPI
{
    [DataContract(Namespace = "", Name = "GetCommandResult")]
    public class GetCommandResult
    {
        public const string Header = "GC"; // ヘッダ
        private string _responseCode;
        private string _id;
        private string _recordNo;
        private string _command;

        public GetCommandResult(string id, string recordNo)
        {
            _responseCode = 0.ToString(CultureInfo.InvariantCulture);
            _id = id;
            _recordNo = recordNo;
            _command = " ";
        }

        /// <summary>
        /// レスポンスコード
        /// </summary>
        [DataMember(Order = 1)]
        public string ResponseCode
        {
            get { return _responseCode; }
            set { _responseCode = value; }
        }

        /// <summary>
        /// 通信を識別するID
        /// </summary>
        [DataMember(Order = 2)]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 通信にてリクエストされたレコード番号
        /// </summary>
        [DataMember(Order = 3)]
        public string RecordNo
        {
            get { return _recordNo; }
            set { _recordNo = value; }
        }

        /// <summary>
        /// 印字文字列に出力するコマンド
        /// </summary>
        [DataMember(Order = 4)]
        public string Command
        {
            get { return _command; }
            // A null or empty value, such as an empty fifth reply field, is stored as a single
            // space, the same as the constructor's starting value, so Command is never empty.
            set { _command = string.IsNullOrEmpty(value) ? " " : value; }
        }
    }
}
