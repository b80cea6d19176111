using System.ServiceModel;

namespace Syritia.Components
{
    /// <summary>
    /// The comparer program's service: compare two project files.
    /// </summary>
    [ServiceContract]
    public interface IProjectComparerService
    {
        [OperationContract]
        void CompareSolutions(string referenceProject, string compareToProject);
    }

    /// <summary>
    /// The engineering program's service: open the object a URI names.
    /// </summary>
    [ServiceContract]
    public interface IJumpService
    {
        [OperationContract]
        void Jump(string destinationUri);

        [OperationContract]
        void RegisterProcessId(int id);

        [OperationContract]
        void UnregisterProcessId(int id);
    }
}
