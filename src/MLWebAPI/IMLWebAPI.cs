/*
 * Declares a WCF service contract with four operations: two take a layout file, data and
 * parameters to start work, and two look up results by ID and record number.
 */
namespace TELRIVIA.MLV5.MLWebAPI
{
    using System.ServiceModel;
    using System.ServiceModel.Web;

    [ServiceContract]
    public interface IMLWebAPI
    {
        [OperationContract]
        OutputResult Output(string LayoutFile, string Type, string Data, string Param, string PrinterDriver);

        [OperationContract]
        GetStatusResult GetStatus(string ID, string RecordNo);

        [OperationContract]
        MakeCommandResult MakeCommand(string LayoutFile, string Type,
            string Data, string Param, string CommandType);

        [OperationContract]
        GetCommandResult GetCommand(string ID, string RecordNo);
    }
}
