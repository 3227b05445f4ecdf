/*
 * Data view reset targets: 0 for the field, 1 for the preview list.
 */
namespace Sigma.Model.Data
{
    public enum DataViewResetEnum
    {
        DataViewField = 0,
        AllTestTypePreviewList
    }
}
