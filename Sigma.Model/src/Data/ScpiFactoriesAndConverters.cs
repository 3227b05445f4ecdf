/*
 * Turns a colon-separated SCPI command string into a ScpiData record. IScpiFactory returns a new
 * ScpiV2 on each access, so callers never name the parser type. ParseString trims the input and
 * any leading colons, splits it on ':', upper-cases the tokens, then branches on the first token
 * and the prefixes of the following tokens to choose the command kind. File names, segment counts,
 * task ids and raw JSON are taken from the trimmed full string by regular expressions or space
 * splits, so they keep their original case. Input whose first token is not ESCW returns a ScpiData
 * with default values.
 */
using System;
using System.Text.RegularExpressions;
using Sigma.Model.Utilities;

namespace Sigma.Model.Data
{

    public class IScpiFactory
    {
        // There will be various IScpi implementations as the software life cycle evolves.
        // Just use whatever identification you need http://msdn.microsoft.com/en-us/library/06tc147t.aspx
        // Use this factory throughout the code so that when you change to a new implementation
        // you don't need to change the call.
        public static IScpi DefaultScpiParser
        {
            get { return new ScpiV2(); }
        }
    }

	public class ScpiV2 : IScpi{
		
		public ScpiData ParseString(string str){
			ScpiData thecmd = new ScpiData();

			//Remove first whitespace entries <<-This is important
			str = StringHelper.SafeTrimmer(str);
			str = str.TrimStart(new char[]{':'});

			string[] tokens = StringHelper.SafeSplitter(str, ':');

			//clean up and notice the first question mark
			int j;
			// The loop stops after the first token that contains '?', so tokens after it stay
			// untrimmed and keep their case; the token holding the '?' is itself upper-cased.
			for(j=0;j<tokens.Length;j++){
				tokens[j] = StringHelper.SafeTrimmer(tokens[j]).ToUpper();
				if(StringHelper.StringContains(tokens[j], "?")){
					break;
				}
			}
				
			string arraystr = tokens[0];
			switch(arraystr){
				case "ESCW":{
					if(StringHelper.StringStartsSWith(tokens[1], "INFO?")){
						thecmd.scpiCommandE = ScpiCommandE.InstrumentInfo;
					}else if((StringHelper.StringStartsSWith(tokens[1], "CONF"))
						&& (StringHelper.StringStartsSWith(tokens[2], "AUT"))){
						thecmd.scpiCommandE = ScpiCommandE.TaskResultAutosync;
						// For a third token such as "AUTOSYNC ON", the second word decides the
						// flag; any other word, or no second word, leaves autoSync false.
						string[] autoSyncWords = StringHelper.SafeSplitterRemoveWhiteSpaceEntry(tokens[2], ' ');
						autoSyncWords = StringHelper.SafeTrimmerArrayString(autoSyncWords);
						if(autoSyncWords.Length > 1 && StringHelper.SafeTrimmer(autoSyncWords[1].ToUpper()) == "ON") {
							thecmd.autoSync = true;
						}
					}else{
						if(StringHelper.StringStartsSWith(tokens[1], "STOR")){
							if(StringHelper.StringStartsSWith(tokens[2], "LIST?")){
								thecmd.scpiCommandE = ScpiCommandE.StorList;
							}else if(StringHelper.StringStartsSWith(tokens[2], "LIST") && 
								StringHelper.StringStartsSWith(tokens[3], "ALL?")){
								thecmd.scpiCommandE = ScpiCommandE.StorListwsd;
							}
							
							if(StringHelper.StringStartsSWith(tokens[2], "RD?")){
								thecmd.scpiCommandE = ScpiCommandE.StorageReadQuery_RD;
								string[] arrayReRdQuery = new string[2];
								arrayReRdQuery[0] = ".*\\?\\s*\"(.*)\"\\s+(.*)";
								arrayReRdQuery[1] = ".*\\?\\s*\"(.*)\"";
								// Both patterns are tried in order. For STOR:RD? "a.bin" 3 the
								// first pattern sets the filename and segments = 3, and the second
								// sets the same filename again. For STOR:RD? "a.bin" only the
								// second pattern matches, and segments stays 0.
								foreach(string pattern in arrayReRdQuery){
									Regex myregexRdQuery = new Regex(pattern);
									Match myregexmatch = myregexRdQuery.Match(str);
									if (myregexmatch.Success){
										thecmd.filename = StringHelper.SafeTrimmer(myregexmatch.Groups[1].Value);
										// Groups.Count comes from the pattern, not the input, and
										// includes group 0, so 3 means the pattern with a segment
										// group matched.
										if(myregexmatch.Groups.Count == 3){
											//ersatz for tryParse
											int convertedSegment /*out conversion result*/;
											bool canInt = TryParserUtility.TryParse<int>(myregexmatch.Groups[2].Value, out convertedSegment);
											if(canInt) {
												thecmd.segments = convertedSegment;
											}
										}
									}
								}
							}else if(StringHelper.StringStartsSWith(tokens[2], "READ?") || 
								StringHelper.StringStartsSWith(tokens[2], "READ") && StringHelper.StringStartsSWith(tokens[3], "SEG?")){
								// Because && binds tighter than ||, this branch takes either READ?
								// or READ followed by a SEG? token.
								thecmd.scpiCommandE = ScpiCommandE.StorageReadQuery_READ;
								string[] arrayReReadQuery = new string[2];
								arrayReReadQuery[0] = ".*\\?\\s*\"(.*)\"\\s+(.*)";
								arrayReReadQuery[1] = ".*\\?\\s*\"(.*)\"";
								foreach(string pattern in arrayReReadQuery){
									Regex myregexReadQuery = new Regex(pattern);
									Match myregexmatch = myregexReadQuery.Match(str);
									if (myregexmatch.Success){
										thecmd.filename = StringHelper.SafeTrimmer(myregexmatch.Groups[1].Value);
										if(myregexmatch.Groups.Count == 3){
											//ersatz for tryParse
											int convertedSegment /*out conversion result*/;
											bool canInt = TryParserUtility.TryParse<int>(myregexmatch.Groups[2].Value, out convertedSegment);
											if(canInt) {
												thecmd.segments = convertedSegment;
											}
										}
									}
								}
							}
							else if(StringHelper.StringStartsSWith(tokens[2], "ACK")){
								thecmd.scpiCommandE = ScpiCommandE.StorageAck;
								// Takes the last quoted text after whitespace; without quotes, the
								// fallback uses the second word of a space split and strips any
								// double quotes.
								Regex myregex = new Regex(".*\\s\\s*\"(.*)\"");
								Match myregexmatch = myregex.Match(str);
								if (myregexmatch.Success){
									thecmd.filename = StringHelper.SafeTrimmer(myregexmatch.Groups[1].Value);							
								}
								else{
									//Simplifying to only stripping double quotes out.
									string[] words = StringHelper.SafeSplitterRemoveWhiteSpaceEntry(str,1,' ');
									thecmd.filename = StringHelper.SafeTrimmer(words[1]).Replace("\"", "");
								}
							}
						}
						
						// The TASK branch is checked separately from STOR, and a query form is
						// detected by a '?' anywhere in the third token.
						if(StringHelper.StringStartsSWith(tokens[1], "TASK")){
							bool queryIsSpecified = StringHelper.StringContains(tokens[2], "?");
							if(StringHelper.StringStartsSWith(tokens[2], "ACT")){
								if(queryIsSpecified){
									thecmd.scpiCommandE = ScpiCommandE.TaskActiveQuery;
								}else{
									thecmd.scpiCommandE = ScpiCommandE.TaskActiveCommand;
									string[] taskid = StringHelper.SafeSplitterRemoveWhiteSpaceEntry(str, 1, ' ');
									// The id is the second space-separated word with surrounding
									// quotes trimmed, e.g. ESCW:TASK:ACT "17" gives 17; long.Parse
									// throws if that word is not a number.
									thecmd.taskid = long.Parse(taskid[1].TrimStart(new Char[] {'\"'}).TrimEnd(new Char[] {'\"'}));
								}
							}

							// A LIST token counts only with '?'; a "WR" prefix also covers "WRIT".
							if(StringHelper.StringStartsSWith(tokens[2], "LIST") && queryIsSpecified != false){
								thecmd.scpiCommandE = ScpiCommandE.TaskListQuery;
							}else if((StringHelper.StringStartsSWith(tokens[2], "WR")) || StringHelper.StringStartsSWith(tokens[2], "WRIT")){
								//ESCWRIT:TASK "{\"TaskId\":\"1\",\"ProductId\":\"2\",\"TaskStatus\":\"0\",\"TaskConfig\":{\"TechCode\":\"\",\"FrequencyMhz\":\"900\",\"CableLength\":\"0\",\"NominalImpedance\":\"120\",\"TestLimitType\":\"0\"}}" 
								Regex myregexJsonTask = new Regex("ESCW[^ ]+ +\"(.*)\"");
								Match myregexmatchJsonTask = myregexJsonTask.Match(str);
								if (myregexmatchJsonTask.Success){
									thecmd.scpiCommandE = ScpiCommandE.WriteJson;
									//keep the raw json content
									thecmd.jsonRawStringContent = myregexmatchJsonTask.Groups[1].Value;
								}
							}
						}
					}
					break;
				}
			}

			return thecmd;
		}
	}
}
