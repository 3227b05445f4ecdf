/*
 * Integer-backed file-transfer result codes, where 0 is NO_ERROR and 5 is UNKNOWN_ERROR.
 */
namespace Sigma.Model.Network{
	public enum HttpFileTransferError : int
	{
		NO_ERROR = 0,
		AUTHEN_FAILED = 1,
		FILE_NOT_FOUND = 2,
		FIELDS_EMPTY = 3,
		FILESIZE_ERROR = 4,
		UNKNOWN_ERROR = 5
	}
}
