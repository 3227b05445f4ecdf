/*
 * Upper-case media names matched against the trimmed, upper-cased JSON "media" value; two
 * spellings both mean twisted pair.
 */
namespace Sigma.Model.Data.Cloud {
    public  class OrioleConstants {
        public const string STR_COAX = "COAX";
        public const string STR_TWISTEDPAIR = "TWISTEDPAIR";
        public const string STR_TWISTED_PAIR = "TWISTED PAIR";
        public const string STR_FIBER = "FIBER";
    }
}
