/*
 * Builds the full path of a JSON configuration file inside a fixed device folder.
 */
namespace Sigma.Model.Mediator
{
    public class OrioleUtility
	{
        public static string GetJsonFullPath(string nameOnly, bool filename)
        {
            // When filename is true the name is used as given; otherwise it goes through
            // FileHelper.Encodestring first. Both branches append .json.
            if (filename)
            {
                return "\\ResidentFlash2\\SigmaData\\OrioleConfJson\\" + nameOnly+".json";
            }
            return "\\ResidentFlash2\\SigmaData\\OrioleConfJson\\" + Utilities.FileHelper.Encodestring(nameOnly)+".json";
        }
    }
}
