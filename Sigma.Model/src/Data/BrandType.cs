/*
 * Device brand codes 0 to 5; EVTARA and EVTARA500 are aliases that share values 1 and 4.
 */
namespace Sigma.Model.Data
{
    public enum BrandType
    {
        WIREXPERT,  //0
        JDSU, //1
        WX500,     //2
        WX350,     //3
        JDSU500,   //4
        UNKNOWN,    //5
        EVTARA = JDSU,
        EVTARA500 = JDSU500,
    }
}
