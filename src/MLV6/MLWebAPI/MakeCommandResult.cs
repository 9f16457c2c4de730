/*
 * Holds the XML reply of the MakeCommand operation: response code, ID and registered record count,
 * all strings starting at "0". Header "MC" is the first field of the request and the reply.
 * BinaryMessage is the CommandType value that MLWebAPI.MakeCommand answers itself with code 51
 * instead of contacting MLWatch.
 */
using System.Runtime.Serialization;
using System.Globalization;

namespace TELRIVIA.MLV6.MLWebAPI
{
    [DataContract(Namespace = "", Name = "MakeCommandResult")]
    public class MakeCommandResult
    {
        public const string Header = "MC"; // ヘッダ
        public const string BinaryMessage = "C0"; // 印字文字列にてバイナリーとして扱うコマンド
        private string _responseCode;
        private string _id;
        private string _recordCount;

        /// <summary>
        /// Every field starts at "0", which is also what the failure paths in MakeCommand write
        /// back.
        /// </summary>
        public MakeCommandResult()
        {
            _responseCode = 0.ToString(CultureInfo.InvariantCulture);
            _id = 0.ToString(CultureInfo.InvariantCulture);
            _recordCount = 0.ToString(CultureInfo.InvariantCulture);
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
        /// 登録されたレコード数
        /// </summary>
        [DataMember(Order = 3)]
        public string RecordCount
        {
            get { return _recordCount; }
            set { _recordCount = value; }
        }
    }
}
