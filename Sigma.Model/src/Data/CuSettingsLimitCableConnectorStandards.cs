/*
 * Loads limit, cable and connector records from delimited files. It uses the base class's CSV
 * reader and starts at row CSV_LINE_STARTING. Limit files split on commas, while cable and
 * connector files split on '|'. Text fields are trimmed, and type and grade columns go through
 * CopperDictionary, so one unknown value throws and aborts the whole list.
 */
using System;
using System.Collections.Generic;
using Sigma.Model.Utilities;

namespace Sigma.Model.Data
{
    public class CuSettingsLimitCableConnectorStandards : ModelDataUtilitiesCommon
    {
        public List<LimitDbData> GetListLimitDbDataFromCsvFile(string csvFile)
        {
            List<string[]> arr = base.getArrStrLstFromCsvProc(csvFile, new char[] { ',' });
            List<LimitDbData> lstLmtDbData = new List<LimitDbData>();

            // Rows with one field or fewer are skipped, which passes over blank lines.
            for (int i = CSV_LINE_STARTING; i < arr.Count; i++)
            {
                if (arr[i].Length > 1)
                {
                    LimitDbData lmtdbdata = LimitDbData.GetContainer();
                    // Column 0 holds the limit name and column 1 the standard.
                    lmtdbdata.LimitStd = StringHelper.SafeTrimmer(arr[i][1]);
                    lmtdbdata.LimitName = StringHelper.SafeTrimmer(arr[i][0]);
                    lstLmtDbData.Add(lmtdbdata);
                }//if
            }//for
            return lstLmtDbData;
        }

        public List<CableDbData> GetListCableDbDataFromCsvFile(string csvFile)
        {
            List<string[]> arr = base.getArrStrLstFromCsvProc(csvFile, new char[] { '|' });
            List<CableDbData> cables = new List<CableDbData>();

            for (int i = CSV_LINE_STARTING; i < arr.Count; i++)
            {
                if (arr[i].Length > 1)
                {
                    CableDbData cable = CableDbData.GetContainer();
                    cable.Name = StringHelper.SafeTrimmer(arr[i][0]);
                    cable.Manufacturer = StringHelper.SafeTrimmer(arr[i][1]);
                    // Cable columns: 0 name, 1 manufacturer, 3 type, 4 NVP, 5 impedance, 6 grade,
                    // 7 pair count, 8 pair combination; column 2 is not read. Convert.ToByte
                    // throws on non-numeric text or on values outside 0 to 255. A row with between
                    // 2 and 8 fields throws IndexOutOfRangeException.
                    cable.CableType = CopperDictionary.GetCableConnectorTypeFromString(arr[i][3]);
                    cable.NVP = Convert.ToByte(arr[i][4]);
                    cable.impedance = Convert.ToByte(arr[i][5]);
                    cable.PerformanceGrade = CopperDictionary.GetTestLimitGradeFromString(arr[i][6]);
                    cable.numPairs = Convert.ToByte(arr[i][7]);
                    cable.PairComb = StringHelper.SafeTrimmer(arr[i][8]);
                    cables.Add(cable);
                }//if
            }//for
            return cables;
        }
        public List<ConnectorDbData> GetListConnectorDbDataFromCsvFile(string csvFile)
        {
            List<string[]> arr = base.getArrStrLstFromCsvProc(csvFile, new char[] { '|' });
            List<ConnectorDbData> connectors = new List<ConnectorDbData>();

            for (int i = CSV_LINE_STARTING; i < arr.Count; i++)
            {
                if (arr[i].Length > 1)
                {
                    ConnectorDbData connector = ConnectorDbData.GetContainer();
                    connector.Name = StringHelper.SafeTrimmer(arr[i][0]);
                    connector.Manufacturer = StringHelper.SafeTrimmer(arr[i][1]);
                    // Connector columns: 0 name, 1 manufacturer, 2 type, 3 grade. The type and
                    // grade parsers throw on unknown text.
                    connector.ConnectorType = CopperDictionary.GetCableConnectorTypeFromString(arr[i][2]);
                    connector.PerformanceGrade = CopperDictionary.GetTestLimitGradeFromString(arr[i][3]);
                    connectors.Add(connector);
                }//if
            }//for
            return connectors;
        }
    } //class
} //namespace
