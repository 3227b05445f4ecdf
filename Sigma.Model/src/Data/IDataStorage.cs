/*
 * Generic store for one data type: push to file, push to memory and file, fetch, and register a
 * parameterless callback.
 */
using Sigma.Model.Utilities;

namespace Sigma.Model.Data
{
    public interface IDataStorage<T_DataType>
    {
        bool PushDataToFile(T_DataType data);
        T_DataType FetchData();
        bool PushDataToMemoryAndFile(T_DataType data);

        void AddDelegateVoidReturnVoidParam(DelegateVoidReturnVoidParam d);
    }
}
