/*
 * Reads a JSON test-result text, finds its cable media with a regex and deserializes the whole
 * text into the cable-set type for that media. ParseJson returns the media type paired with the
 * result object, so callers cast the value by its key. GetMediaType maps the "media" value through
 * OrioleConstants, and any text it does not know becomes Unknown, which makes ParseJson throw. The
 * workflow id is pulled out the same way, by regex over an upper-cased copy. The file variants
 * read the whole file and pass the text to the string methods.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Sigma.Model.Mediator;
using Sigma.Model.Utilities;

namespace Sigma.Model.Data.Cloud {
    public class OrioleJsonInterpreterFactory {
        /// <summary>
        /// Each access builds a new interpreter; no state is shared between instances.
        /// </summary>
        public static IOrioleJsonInterpreter DefaultOrioleJsonInterpreter {
            get {
                return new OrioleJsonInterpreter();
            }
        }
    }

    public class OrioleJsonInterpreter : IOrioleJsonInterpreter {
        /// <summary>
        /// The value's type follows the key: Coax gives JsonCoaxCableSet, TwistedPair gives
        /// JsonTwistedPairCableSet and FiberLossLength gives JsonFiberLossLengthCableSet.
        /// </summary>
        public KeyValuePair<OrioleMediaType, object> ParseJson(string json) {
            OrioleMediaType mediaType = GetMediaType(json);
            switch (mediaType) {
                case OrioleMediaType.Coax:
                    return new KeyValuePair<OrioleMediaType, object>(mediaType, JsonSerializerFactory.DefaultJsonSerializer.Deserialize<JsonCoaxCableSet>(json));
                case OrioleMediaType.TwistedPair:
                    return new KeyValuePair<OrioleMediaType, object>(mediaType, JsonSerializerFactory.DefaultJsonSerializer.Deserialize<JsonTwistedPairCableSet>(json));
                case OrioleMediaType.FiberLossLength:
                    return new KeyValuePair<OrioleMediaType, object>(mediaType, JsonSerializerFactory.DefaultJsonSerializer.Deserialize<JsonFiberLossLengthCableSet>(json));
                default:
                    // Reached for Unknown, which covers a missing "media" field as well as
                    // unrecognised media text.
                    throw new NotImplementedException();
            }
        }

        public KeyValuePair<OrioleMediaType, object> ParseJsonFromFile(string filenameOnly) {
            // Unlike the other file methods, this one takes a bare name and resolves it to a full
            // path through OrioleUtility before reading.
            string file = OrioleUtility.GetJsonFullPath(filenameOnly, true);
            string json = FileHelper.ReadAllText(file);
            return OrioleJsonInterpreterFactory.DefaultOrioleJsonInterpreter.ParseJson(json);
        }

        public OrioleMediaType GetMediaType(string str) {
            var json = str;
            // The key must be lower-case "media", and the value may hold only letters and spaces,
            // so a value with digits, hyphens or underscores does not match and gives Unknown;
            // only the first match is used.
            var regex = new Regex("\"media\"[ ]*:[ ]*\"([a-zA-Z ]+)\"");
            var match = regex.Match(json);
            if (match.Success) {
                string value = match.Groups[1].Value;
                // Trim drops spaces that the pattern lets through. For example, "media" : "Twisted
                // Pair " captures "Twisted Pair ", which becomes "TWISTED PAIR" and maps to
                // TwistedPair.
                switch (value.ToUpper().Trim()) {
                    case OrioleConstants.STR_COAX:
                        return OrioleMediaType.Coax;
                    case OrioleConstants.STR_TWISTED_PAIR:
                    case OrioleConstants.STR_TWISTEDPAIR:
                        return OrioleMediaType.TwistedPair;
                    case OrioleConstants.STR_FIBER:
                        return OrioleMediaType.FiberLossLength;
                }
            }
            return OrioleMediaType.Unknown;
        }

        //"workflowId":5315006210248704
        public long? GetWorkFlowId(string str) {
            // Upper-casing the whole text makes the key match in any case. Only a bare run of
            // digits matches, so a quoted or negative id gives null.
            var json = str.ToUpper();
            var regex = new Regex("\"WORKFLOWID\"[ ]*:[ ]*([0-9]+)");
            var match = regex.Match(json);
            if (match.Success) {
                string value = match.Groups[1].Value;
                Int64 workflowId;
                // If TryParserUtility rejects the digits, the result is null, the same as when
                // there is no match.
                if (TryParserUtility.TryParse(value, out workflowId)) {
                    return workflowId;
                }
            }
            return null;
        }

        public long? GetWorkFlowIdFromFilename(string filename) {
            // Here the name is used as the path directly, without the path resolution that
            // ParseJsonFromFile applies.
            var json = FileHelper.ReadAllText(filename);
            return GetWorkFlowId(json);
        }

        public OrioleMediaType GetMediaTypeFileName(string filename) {
            var json = FileHelper.ReadAllText(filename);
            return GetMediaType(json);
        }

    }

}
