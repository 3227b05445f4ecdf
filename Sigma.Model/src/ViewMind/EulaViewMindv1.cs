/*
 * Decides whether to show the EULA from a flag file. It is shown only when the instance was built
 * with isWx true and EULA_FILE_FLAG.TXT exists. SetEulaFlag creates the file and ClearEulaFlag
 * deletes it.
 */
using System.IO;
using Sigma.Model.Utilities;

namespace Sigma.Model.ViewMind
{
    public class EulaViewMindv1 : IEulaViewMind
    {
        private const string EULA_FILE = @"\ResidentFlash2\Sigma\EULA_FILE_FLAG.TXT";

        bool isWx;

        public EulaViewMindv1(bool isWx)
        {
            this.isWx = isWx;
        }

        public bool IsShowEula()
		{
			return isWx && File.Exists(EULA_FILE);
		}

        public void ClearEulaFlag()
        {
            FileHelper.DeleteUnconditional(EULA_FILE);
        }

        public void SetEulaFlag()
        {
            FileHelper.CreateDummyFile(EULA_FILE);
        }
    }
}
