/*
 * Static helpers that turn delimited, bracketed or JSON-like text from a device into keys,
 * dictionaries, scaled numbers and per-channel arrays. Each field is parsed through
 * TextFieldParser or string splitting, and numbers go through invariant-culture parsing. Most
 * helpers throw on short or malformed input, except parseFields, which returns an empty list
 * instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualBasic.FileIO;
using System.Dynamic;
using System.Globalization;

namespace ZALRONEX.MPO
    {
    public class Utils
        {
        /// <summary>
        /// Reads only the first record, honours quoted fields, trims whitespace and drops empty
        /// fields, so "a; \"b;c\" ;;d" split on ";" gives a, b;c, d.
        /// </summary>
        public static List<String> parseFields(string data, string[] delimiters)
            {
            List<String> theReturn = new List<string>();
            try
                {
                TextFieldParser parser = new TextFieldParser(new StringReader(data));
                parser.Delimiters = delimiters;
                parser.HasFieldsEnclosedInQuotes = true;
                parser.TrimWhiteSpace = true;

                String[] fields = parser.ReadFields();
                if (fields != null)
                    {
                    foreach (String element in fields)
                        {
                        if (element.Length > 0)
                            theReturn.Add(element);
                        }
                    }
                }
            catch (Exception)
                {
                }
            return theReturn;
            }

        // key-value pairs are delimited with ';'s and seperated with ','
        public static IDictionary<String, String> parseKeyValuePairs(String data)
            {
            var elementList = Utils.parseFields(data, new string[1] { ";" });
            IDictionary<String, String> keyValuePairs = new Dictionary<String, String>();
            foreach (var element in elementList)
                {
                // Splits at the first comma only, so "B,2,3" maps B to "2,3"; an element with no
                // comma throws IndexOutOfRangeException, which is not caught.
                var splitPair = element.Split(new Char[1] { ',' }, 2);
                try
                    {
                    keyValuePairs.Add(splitPair[0], splitPair[1]);
                    }
                catch (ArgumentException e)
                    {
                    // A duplicate key keeps its first value, while any other ArgumentException is
                    // rethrown.
                    if (!keyValuePairs.ContainsKey(splitPair[0]))
                        {
                        throw e;
                        }
                    }
                }

            return keyValuePairs;
            }

        public static String ParseDateTime(String date, String time)
            {
            // Takes a year-first date and a 24-hour time in exactly these formats, or throws
            // FormatException, and returns a day-first 12-hour text whose separators and AM/PM
            // marker come from the current culture.
            return DateTime.ParseExact(date + " " + time, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture).ToString("dd/MM/yyyy hh:mm:ss tt");
            }

        public static short ParseShort(String value, short divider)
            {
            double temp = 0;

            // NumberStyles.Any also accepts surrounding whitespace, thousands separators,
            // exponents and currency symbols.
            bool isOkay = double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out temp);
            if (isOkay)
                {
                temp = Math.Round(temp, 2);
                // Rounds to two decimals, then scales and rounds again with default midpoint
                // rounding, so "1.234" with divider 100 gives 1.23, which becomes 123.
                return (short)Math.Round(temp * divider);
                }
            else
                {
                throw new FormatException();
                }
            }

        public static float Parsefloat(String value)
            {
            double temp = 0;

            bool isOkay = double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out temp);
            if (isOkay)
                {
                // Unlike the other parsers, this one neither rounds nor scales the value.
                return (float)temp;
                }
            else
                {
                throw new FormatException();
                }
            }

        public static int Parseint(String value)
            {
            double temp = 0;

            bool isOkay = double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out temp);
            if (isOkay)
                {
                temp = Math.Round(temp, 2);
                // The cast truncates toward zero, so "11.2" gives 112 and "-1.25" gives -12.
                return (int)(temp * 10); //telnet sets 1 decimal place at value 11.2
                }
            else
                {
                throw new FormatException();
                }
            }

        public static short[] GetGetRefPowInfo(string value)
            {
            // Number comes formatte in brackets e.g. [...]. In order to convert to numbers I have to remove those brackets.
            string truncValue = value.Replace("[", "").Replace("]", "");
            string[] split = truncValue.Split(',');

            short[] channelsTxPow = new short[12];

            // There are only 12 elements
            for (int i = 0; i < 12; i++)
                {
                channelsTxPow[i] = Utils.ParseShort(split[i], 100);
                }
            return channelsTxPow;
            }

        public static short[] GetChannelInfo(string value)
            {
            // Ignore first two elements and convert elements to numeric directly
            string[] split = value.Split(',');

            short[] channelsTxPow = new short[12];

            // Start at index 2 and end at 13 to skip first two 
            // elements and only get the 12 we can use.
            int j = 0;
            // Needs at least fourteen fields; fields 2 to 13 fill slots 0 to 11, each scaled by
            // 100.
            for (int i = 2; i < 14; i++)
                {
                channelsTxPow[j] = Utils.ParseShort(split[i], 100);
                j++;
                }
            return channelsTxPow;
            }

        public static short[] CreateConnectionMap(string value)
            {
            // Each slot i holds the channel index it connects to: A is straight through, B
            // reverses, so 0 becomes 11, and any other value swaps neighbours, so 0 becomes 1.
            short[] A_Map = new short[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
            short[] B_Map = new short[] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2, 1, 0 };
            short[] AB_Map = new short[] { 1, 0, 3, 2, 5, 4, 7, 6, 9, 8, 11, 10 };

            // New arrays are made on every call, so callers may change the result freely.
            if (value == "A")
                return A_Map;
            else if (value == "B")
                return B_Map;
            else
                return AB_Map;
            }
        public static short GetChannelsUnderTest(string value)
            {
            // Data stored like this "TRUE,FALSE,TRUE,FALSE,FALSE..." 
            // Need to convert data into bit mask and return
            string[] split = value.Split(',');

            MPOChannel ret = (MPOChannel)0;
            // The match is case-sensitive after trimming, and at least twelve fields must be
            // present.
            if (split[0].Trim() == "TRUE")
                ret = ret | MPOChannel.TX1;
            else
                ret = ret & (~MPOChannel.TX1);

            if (split[1].Trim() == "TRUE")
                ret = ret | MPOChannel.TX2;
            else
                ret = ret & (~MPOChannel.TX2);

            if (split[2].Trim() == "TRUE")
                ret = ret | MPOChannel.TX3;
            else
                ret = ret & (~MPOChannel.TX3);

            if (split[3].Trim() == "TRUE")
                ret = ret | MPOChannel.TX4;
            else
                ret = ret & (~MPOChannel.TX4);

            if (split[4].Trim() == "TRUE")
                ret = ret | MPOChannel.TX5;
            else
                ret = ret & (~MPOChannel.TX5);

            if (split[5].Trim() == "TRUE")
                ret = ret | MPOChannel.TX6;
            else
                ret = ret & (~MPOChannel.TX6);

            if (split[6].Trim() == "TRUE")
                ret = ret | MPOChannel.TX7;
            else
                ret = ret & (~MPOChannel.TX7);

            if (split[7].Trim() == "TRUE")
                ret = ret | MPOChannel.TX8;
            else
                ret = ret & (~MPOChannel.TX8);

            if (split[8].Trim() == "TRUE")
                ret = ret | MPOChannel.TX9;
            else
                ret = ret & (~MPOChannel.TX9);

            if (split[9].Trim() == "TRUE")
                ret = ret | MPOChannel.TX10;
            else
                ret = ret & (~MPOChannel.TX10);

            if (split[10].Trim() == "TRUE")
                ret = ret | MPOChannel.TX11;
            else
                ret = ret & (~MPOChannel.TX11);

            if (split[11].Trim() == "TRUE")
                ret = ret | MPOChannel.TX12;
            else
                ret = ret & (~MPOChannel.TX12);

            // All twelve flags together total 4095, which fits in a short.
            return (short)ret;
            }

        public static String parseMapListSubelement(String a, String subelement)
            {
            // Matches the first occurrence of subelement anywhere in the text, including inside
            // values; if there is none, IndexOf returns -1 and Substring throws.
            a = a.Substring(a.IndexOf(subelement));
            a = a.Substring(a.IndexOf(":") + 1);
            // Reads from after the colon to the next comma or closing brace, so {"x":"1","y":"2"}
            // with "y" gives 2.
            a = a.Remove(a.IndexOfAny(new char[] { ',', '}' }));
            a = a.Replace("\"", string.Empty).Trim();
            return a;
            }

        public static IDictionary<String, String> parseMapList(String a)
            {
            // Walks the colon-separated segments, using the last comma field of each segment as
            // the key and the start of the next segment as its value.
            Dictionary<String, String> theReturn = new Dictionary<String, String>();

            a = a.Replace("\"", "");
            a = a.Replace("{", "").Replace("}", "");
            // start parsing by hand


            var keyValuePairs = a.Split(new char[] { ':' });

            // For example "{a:1,b:2,3,c:4}" splits into "a", "1,b", "2,3,c" and "4", which yields
            // a=1, b="2,3" and c=4; the last segment only supplies a value.
            for (int i = 0; i < keyValuePairs.Length; ++i)
                {
                // next we split by , and then the last elemnt of the previous set and the first of the current are the key/value
                string[] keyValuePair = keyValuePairs[i].Split(new char[] { ',' });
                string[] nextKeyValuePair = new string[0];
                if (i < keyValuePairs.Length - 1)
                    {
                    nextKeyValuePair = keyValuePairs[i + 1].Split(new char[] { ',' });
                    String nextOutputSlot = nextKeyValuePair[0];
                    // have to skip the chance that the next port is a splitter
                    // so then take the next element.
                    if (nextKeyValuePair.Length > 2)
                        {
                        // don't check index i + 2 if i + 2 exceeds size of array
                        if (i + 2 < keyValuePairs.Length)
                            nextOutputSlot = keyValuePairs[i + 1].Remove(keyValuePairs[i + 1].LastIndexOf(','));
                        // don't need for last element, nothing to get at i + 2
                        else if (i + 2 == keyValuePairs.Length)
                            nextOutputSlot = keyValuePairs[i + 1];

                        }

                    // A repeated key makes Add throw ArgumentException.
                    theReturn.Add(keyValuePair[keyValuePair.Length - 1], nextOutputSlot);

                    }

                }

            return theReturn;
            }
        }
    }
