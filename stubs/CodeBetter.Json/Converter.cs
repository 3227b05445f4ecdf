// Stand-in for the outside JSON library CodeBetter.Json (its Converter), which no package
// registry serves; JsonJsonSerializer calls it. It hands the work to the .NET Framework's
// JavaScriptSerializer (System.Web.Extensions), which reads and writes public fields and
// properties by name.
using System;
using System.Web.Script.Serialization;

namespace CodeBetter.Json
{
    public static class Converter
    {
        public static object Serialize(object o)
        {
            return new JavaScriptSerializer() { MaxJsonLength = int.MaxValue }.Serialize(o);
        }

        public static T Deserialize<T>(string json)
        {
            return new JavaScriptSerializer() { MaxJsonLength = int.MaxValue }.Deserialize<T>(json);
        }
    }
}
