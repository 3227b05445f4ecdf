namespace Sigma.Model.Data
{
    public enum FileCopyError
    {
        NO_ERROR,                        // success
        DISKSPACEFULL_ERROR,             // failure due to destination device not enough space
        DIRECTORYMISSING_ERROR,          // failure due to directory missing
        UNSPECIFIED_ERROR                // failure due to other reasons
    }
}
