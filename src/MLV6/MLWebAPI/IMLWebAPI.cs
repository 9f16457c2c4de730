/*
 * Declares the four WCF operations of the service. Output and MakeCommand send a layout, data and
 * parameters and get back an ID and a record count. GetStatus and GetCommand look up a result by
 * ID and record number. MLWebAPI implements all four as HTTP GET endpoints.
 */
using System;
using System.ServiceModel;

namespace TELRIVIA.MLV6.MLWebAPI
{
    /// <summary>
    /// MLWebAPI からー部抜粋。インターフェースのみ公開
    /// </summary>

    [ServiceContract]
    public interface IMLWebAPI
    {
        [OperationContract]
        OutputResult Output(
            string LayoutFile,
            string Type,
            string Data,
            string Param,
            string PrinterDriver
            );

        [OperationContract]
        GetStatusResult GetStatus(
            string ID,
            string RecordNo
            );

        [OperationContract]
        MakeCommandResult MakeCommand(
            string LayoutFile,
            string Type,
            string Data,
            string Param,
            string CommandType
            );

        [OperationContract]
        GetCommandResult GetCommand(
            string ID,
            string RecordNo
            );
    }
}
