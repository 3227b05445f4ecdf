/*
 * Keeps the persisted list of operator names, trimming input, skipping blanks and writing the
 * whole list back to file after each change through the base list manager.
 */
using System.Collections.Generic;
using Sigma.Model.Data;
using Sigma.Model.Utilities;


namespace Sigma.Model.Operator
{
    public class OperatorCreator : AbstractListManager<OperatorDbData, string>
    {
        public OperatorCreator(string filename)
            : base(filename, false)
        {
        }

       
        public override string VerifyName(string data)
        {
            //no such verification needed for operator name.
            return null;
        }

        public override void AddDataToListThenVerifyAndPushToFile(string data, bool addEvenifExist)
        {
            // The check below uppercases both sides, so " unspecified " trims to "unspecified" and
            // is dropped; the default entry can therefore only come from the reset.
            string parsedData = StringHelper.SafeTrimmer(data);

            //disallow empty string and "unspecified"
            if (parsedData == string.Empty || parsedData.ToUpper() == "Unspecified".ToUpper())
                return;

            OperatorDbData List = GetDataList();
            
            // Contains is an exact, case-sensitive match, so "Ann" and "ann" are both kept, while
            // a repeat leaves the file unwritten.
            if (!List.Name.Contains(parsedData))
            {
                List.Name.Add(parsedData);
                PushDataToListToFile(List);
            }
        }

        public override void DeleteAllDataAndResetDefaultList()
        {
            OperatorDbData dbData = OperatorDbData.GetContainer();
            dbData.Name.Add("Unspecified");
            PushDataToListToFile(dbData);
        }

       

        public override string GetElementFromList(string key)
        {
            return null;
        }

        /// <summary>
        /// A null array writes nothing; otherwise the list is written once after all removals, even
        /// when no name matched, and Remove drops only the first exact match of each name.
        /// </summary>
        public override void DeleteElementsAndPushToFile(string[] key)
        {
            if (key != null)
            {
                OperatorDbData listData = GetDataList();
                foreach (string elem in key)
                {
                    string parsedData = elem;
                    parsedData = StringHelper.SafeTrimmer(elem);
                    if (parsedData != string.Empty)
                    {
                        listData.Name.Remove(parsedData);                        
                    }
                }
                PushDataToListToFile(listData);
            }
        }
    }
}
