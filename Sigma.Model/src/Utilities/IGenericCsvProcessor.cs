/*
 * Reads a file into a list of string arrays, splitting on the given delimiter characters.
 */
using System.Collections.Generic;

namespace Sigma.Model.Utilities
{
    public interface IGenericCsvProcessor
    {
        List<string[]> CsvProcessingGetSplittedString(string filename, char[] delim);
    }
}
