/*
 * Picks the validation subclass for a test type, so GetValidationAfterAutotest reads the overall
 * result from the right place and knows whether a wiremap exists.
 */
using Sigma.Model.Data;
using Talrevio.APIs.PostProcessingModule;

namespace Sigma.Model.Mediator
{
    public class LabelingValidationFactory
    {
        public static ABaseLabelingValidation GetLabelingValidation(TestType t)
        {
            switch (t)
            {
                case TestType.COPPER:
                    return new LabelingValidationv1();                    
                case TestType.MPO:
                case TestType.MPO_POWER_METER:
                    return new LabelingValidationForMPO();       
                case TestType.INSPECTION_PROBE:
                    return new LabelingValidationForInspection();       
                // Any test type not listed above gets the class that reads the fiber result
                // summary and reports no wiremap.
                default:
                    return new LabelingValidationForFx();                    
            }

            
        }
    }
}
