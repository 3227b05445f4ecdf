namespace Sigma.Model.Data
{
    /// <summary>
    /// Keeps one list of type T_ListDataType in a single file through a data storage object.
    /// </summary>
    public abstract class AbstractListManager<T_ListDataType,T_ElementDataType>
    {
        private IDataStorage<T_ListDataType> mIDataStorage;

        /// <summary>
/// initialize with the file (full path) to use.
/// </summary>
/// <param name="filename"></param>
        public AbstractListManager(string filename,bool useCachedMem)
        {
            // The file name is used unchanged as the full storage path.
            mIDataStorage = new DataStorage<T_ListDataType>(filename, useCachedMem);
        }

        /// <summary>
        /// Get the whole list. Data returned is not limit to the verified ones. 
        /// </summary>
        /// <returns></returns>
        public virtual T_ListDataType GetDataList()
        {
            return mIDataStorage.FetchData();
        }

        /// <summary>
        /// Overwrites the stored list with the data given.
        /// </summary>
        public void PushDataToListToFile(T_ListDataType data)
        {
            mIDataStorage.PushDataToFile(data);
        }

        /// <summary>
        /// Add a label to the list and verify it.
        /// </summary>
        /// <param name="containerName"></param>
        public abstract void AddDataToListThenVerifyAndPushToFile(T_ElementDataType data, bool addEvenifExist);

        /// <summary>
        /// To determien if the label name in the container is valid.
        /// Subclass should override this function.
        /// The string is for composing the error message.
        /// The
        /// <returns> name that is used for verification.</returns>
        /// will be added instead of the name to the error message when veriifcation failed.
        /// </summary>
        /// <param name="containerName"></param>
        /// <returns></returns>
        public abstract string VerifyName(T_ElementDataType data);

        /// <summary>
        /// Clear the whole list.
        /// </summary>
        public abstract void DeleteAllDataAndResetDefaultList();

        /// <summary>
        /// A general method for labels to get one from the list,
        /// subclass could also overrider it coz it uses util method in PairsData.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public abstract T_ElementDataType GetElementFromList(string key);

        /// <summary>
        /// Remove containers from the list and save it to file.
        /// </summary>
        /// <param name="containers"></param>
        public abstract void DeleteElementsAndPushToFile(string[] key);
    }
}
