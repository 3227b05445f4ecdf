/*
 * Reads a delimited text file into one string array per line; the factory hands out this
 * implementation behind IGenericCsvProcessor.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Sigma.Model.Utilities
{
    public class IGenericCsvProcessorFactory
    {
        public static IGenericCsvProcessor GetDefaultGenericCsvProcessor()
        {
            return new GenericCsvProcessor();
        }
    }
    public class GenericCsvProcessor : IGenericCsvProcessor
    {
        public List<string[]> CsvProcessingGetSplittedString(string filename, char[] delim)
        {
            List<string[]> lstString = new List<string[]>();
            using (TextReader tr = File.OpenText(filename))
            {
                while (tr.Peek() > -1)
                {
                    // Splits on any of the delim characters with no quote handling; an empty line
                    // yields a single empty field.
                    string[] line = tr.ReadLine().Split(delim);
                    lstString.Add(line);
                }
            }
            lstString.TrimExcess();
            return lstString;
        }
    }
}
