/*
 * Supplies IDbHierarchyCreator instances; each read of DefaultHierarchyCreator builds a new
 * DbHierarchyCreatorv1, so callers share no state through it.
 */
namespace Sigma.Model.Labeling 
{
    public class IDbHierarchyCreatorFactory
    {
        public static IDbHierarchyCreator  DefaultHierarchyCreator 
        {
            get
            {
                return new DbHierarchyCreatorv1();
            }
            
        }

    }


    public class DbHierarchyCreatorv1 : IDbHierarchyCreator
    {
        #region IDbHierarchyCreator Members

        public string CreateStringHierarchy(Sigma.Model.Data.CableHierarchy c)
        {
            return "";
        }

        #endregion
    }

}
