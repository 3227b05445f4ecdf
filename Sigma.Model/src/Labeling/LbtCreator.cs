/*
 * Writes a comma-headed text file one row at a time. The constructor creates or overwrites the
 * file and writes a fixed header row, each PutText call appends one row, and Dispose closes the
 * writer.
 */
namespace Sigma.Model.Labeling
{
    using System;
    using System.IO;
    using Sigma.Model.Data;

    public class LbtCreator : ILbtCreator, IDisposable
    {
        // Methods
        #region

        public LbtCreator(string filename, CableHierarchy hierarchy)
        {
            this.mFilename = filename;
            // Passing false overwrites any existing file instead of appending to it.
            this.mStreamwriter = new StreamWriter(filename, false);
            this.mStreamwriter.WriteLine("Building,0,0,Floor,0,0,TelecomRoom,0,0,Rack,0,0,Panel,0,0,Port,0,0");
        }

        public void Dispose()
        {
            this.mStreamwriter.Close();
            this.mStreamwriter = null;
        }

        public void PutText(string[] txt)
        {
            // Fields are separated by the U+00FE character rather than by commas.
            this.mStreamwriter.WriteLine(string.Join('\u00fe'.ToString(), txt));
        }

        #endregion Methods

        // Fields
        #region

        private string mFilename;
        private StreamWriter mStreamwriter;
        #endregion Fields
    }
}
