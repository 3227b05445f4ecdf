using System;

namespace Sigma.Model.Data
{
    /// <summary>
    /// Keeps one result for each origin, and ActiveOrigin chooses which one
    /// GetTestResultFromActiveOrigin returns.
    /// </summary>
    public class TestResultContainerV1 : ITestResultContainer
    {
        SigmaTestResult mAutoTestSigmaTestRes; //! Retains Auto test result
        SigmaTestResult mDataViewSigmaTestResult; //! Retains Data view test result
        TestResultContainerOriginE mActiveOrigin;

        public TestResultContainerOriginE ActiveOrigin
        {
            get { return mActiveOrigin; }
            set { mActiveOrigin = value; }
        } 

        public void SetTestResult( TestResultContainerOriginE e, SigmaTestResult s)
        {
            // Called before storing so that a new result replaces the earlier ones. ActiveOrigin
            // is set afterwards, so the setter decides which slot is read from then on.
            ClearAllTestResults();
            ActiveOrigin = e;
            switch (e)
            {
                case TestResultContainerOriginE.Autotest:
                    mAutoTestSigmaTestRes = s;
                    break;
                case TestResultContainerOriginE.Data:
                    mDataViewSigmaTestResult = s;
                    break;
            }//switch
        }//SetTestResult

        public SigmaTestResult GetTestResult(TestResultContainerOriginE e)
        {
            switch (e)
            {
                case TestResultContainerOriginE.Autotest:
                    return mAutoTestSigmaTestRes;
                case TestResultContainerOriginE.Data:
                    return mDataViewSigmaTestResult;
                default:
                    // An origin outside the two handled values gives null rather than an
                    // exception.
                    return null;
            }//switch
        }//GetTestResult

        public SigmaTestResult GetTestResultFromActiveOrigin()
		{
			switch(mActiveOrigin)
			{
			case TestResultContainerOriginE.Autotest:
				return mAutoTestSigmaTestRes;
			case TestResultContainerOriginE.Data:
				return mDataViewSigmaTestResult;
			default:
				// Reads the same slots as GetTestResult, keyed by the stored origin instead of a
				// parameter.
				return null;
			}//switch
			
		}//GetTestResultFromActiveOrigin

        public void ClearAllTestResults()
        {
        }  

        /// <summary>
		/// Garbage Collection(GC) is unpredictable. It does not know how large your object may be.
		///  Un-managed memeory is a memory that can be gotten from Operatiing system, 
		/// but GC will not take this into account when it decide to do cleaning or not, thus we need to clean it manally. 
		/// If your parent object holds a reference to more than 100 MB of unmanaged memory(you don't know about), 
		/// what does the conventional garbage collector know about 100 MB? 
		/// If you clean up the managed memory only, the physical memory would still be consumed.
		/// </summary>
		/// <param name="s"></param>
		void detailedCleaning(SigmaTestResult s)
		{
            if (s != null)
            {
                s.autotestInfoCommonManaged = null;
                s.cuTestResultFullManaged = null;
            }
		}// detailedCleaning
	}//class
}//namespace
