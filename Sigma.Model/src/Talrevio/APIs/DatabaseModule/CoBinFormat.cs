/*
 * Packs and unpacks cable test parameter arrays as a run of tagged records: a 4-byte type code, a
 * 4-byte length, then that many payload bytes, with the integers in machine byte order.
 * insertParamData appends records to an internal stream, and getBinStream returns everything
 * inserted so far. retrieveParamData walks a separate byte array record by record and puts each
 * payload into the field matching its type code. The two directions use different streams, so
 * parsing never changes the inserted data.
 */
using System;
using System.IO;

namespace Talrevio.APIs.DatabaseModule{

	public class CoBinFormat{

		/// <summary>
		/// The enum value (0 for FREQ_SWEEP through 23 for REMOTE_NEXT_PHASE) is the stored type
		/// code, so reordering or inserting members changes how existing data is read.
		/// </summary>
		public enum ParameterDataType{
			FREQ_SWEEP=0,
			LOCAL_IL,
			LOCAL_RL,
			LOCAL_NEXT,
			LOCAL_ACRF,
			REM_RL,
			REM_NEXT,
			REM_ACRF,
			LIMIT_IL,
			LIMIT_RL,
			LIMIT_NEXT,
			LIMIT_PSNEXT,
			LIMIT_ACRF,
			LIMIT_PSACRF,
			LIMIT_ACRN,
			LIMIT_PSACRN,
			LOCATOR_RL_POS,
			LOCATOR_RL_DATA,
			LOCATOR_NEXT_POS,
			LOCATOR_NEXT_DATA,
			LOCAL_RL_PHASE,
			LOCAL_NEXT_PHASE,
			REMOTE_RL_PHASE,
			REMOTE_NEXT_PHASE
		};

		/// <summary>
		/// Filled only by retrieveParamData; a type missing from the input leaves its field null,
		/// or at the value from an earlier call.
		/// </summary>
		public byte[] freq_sweep;
		public byte[] loc_IL;
		public byte[] loc_RL;
		public byte[] loc_NEXT;
		public byte[] loc_ACRF;
		public byte[] rem_RL;
		public byte[] rem_NEXT;
		public byte[] rem_ACRF;
		public byte[] limit_IL;
		public byte[] limit_RL;
		public byte[] limit_NEXT;
		public byte[] limit_PSNEXT;
		public byte[] limit_ACRF;
		public byte[] limit_PSACRF;
		public byte[] limit_ACRN;
		public byte[] limit_PSACRN;
		public byte[] locator_RL_pos;
		public byte[] locator_RL_data;
		public byte[] locator_NEXT_pos;
		public byte[] locator_NEXT_data;
		public byte[] loc_RL_phase;
		public byte[] loc_NEXT_phase;
		public byte[] rem_RL_phase;
		public byte[] rem_NEXT_phase;

		

		/// <summary>
		/// Grows with every insertParamData call and is never reset, so a second batch of inserts
		/// is appended after the first.
		/// </summary>
		private MemoryStream inputstream = new MemoryStream();
		private MemoryStream outputstream = new MemoryStream();

		/// <summary>
		/// For a 3-byte payload of type LOCAL_RL (code 2), this writes 02 00 00 00, 03 00 00 00,
		/// then the 3 bytes, 11 bytes in all on a little-endian machine; a null data array throws.
		/// </summary>
		public void insertParamData(byte[] data, ParameterDataType param_type){
			// the first 4 bytes are type of param_types
			inputstream.Write(BitConverter.GetBytes((int)param_type), 0, BitConverter.GetBytes((int)param_type).Length);

			// The second 4 bytes are the length of the data
			inputstream.Write(BitConverter.GetBytes(data.Length), 0, BitConverter.GetBytes(data.Length).Length);

			// Actually write data to stream
			inputstream.Write(data, 0, data.Length);
		}

		/// <summary>
		/// Reads until the stream position reaches the end. A repeated type code overwrites the
		/// earlier payload, and a header cut short makes ReadInt32 throw EndOfStreamException.
		/// </summary>
		public void retrieveParamData(byte[] data_stream){
			outputstream = new MemoryStream(data_stream);
			long totalLength = outputstream.Length;

			while(outputstream.Position != totalLength){
				// A new reader wraps the same stream on each pass; the position lives in the
				// stream, so reading continues where the last record ended.
				BinaryReader br = new BinaryReader(outputstream);
				ParameterDataType theParamType = (ParameterDataType)(br.ReadInt32());
				int theLength = (br.ReadInt32());
				switch(theParamType){
					case ParameterDataType.FREQ_SWEEP:
						freq_sweep = br.ReadBytes(theLength);
					break;
					case ParameterDataType.LOCAL_IL:
						loc_IL = br.ReadBytes(theLength);
					break;
					case ParameterDataType.LOCAL_RL:
						loc_RL = br.ReadBytes(theLength);
					break;
					case ParameterDataType.LOCAL_NEXT:
						loc_NEXT = br.ReadBytes(theLength);
					break;
					case ParameterDataType.LOCAL_ACRF:
						loc_ACRF=br.ReadBytes(theLength);
					break;
					case ParameterDataType.REM_RL:
						rem_RL=br.ReadBytes(theLength);
					break;
					case ParameterDataType.REM_NEXT:
						rem_NEXT=br.ReadBytes(theLength);
					break;
					case ParameterDataType.REM_ACRF:
						rem_ACRF=br.ReadBytes(theLength);
					break;
					case ParameterDataType.LIMIT_IL:
						limit_IL=br.ReadBytes(theLength);
					break;
					case ParameterDataType.LIMIT_RL:
						limit_RL=br.ReadBytes(theLength);
					break;
					case ParameterDataType.LIMIT_NEXT:
						limit_NEXT=br.ReadBytes(theLength);
					break;
					case ParameterDataType.LIMIT_PSNEXT:
						limit_PSNEXT=br.ReadBytes(theLength);
					break;
					case ParameterDataType.LIMIT_ACRF:
						limit_ACRF=br.ReadBytes(theLength);
					break;
					case ParameterDataType.LIMIT_PSACRF:
						limit_PSACRF=br.ReadBytes(theLength);
					break;
					case ParameterDataType.LIMIT_ACRN:
						limit_ACRN=br.ReadBytes(theLength);
					break;
					case ParameterDataType.LIMIT_PSACRN:
						limit_PSACRN=br.ReadBytes(theLength);
					break;
					case ParameterDataType.LOCATOR_RL_POS:
						locator_RL_pos=br.ReadBytes(theLength);
					break;
					case ParameterDataType.LOCATOR_RL_DATA:
						locator_RL_data=br.ReadBytes(theLength);
					break;
					case ParameterDataType.LOCATOR_NEXT_POS:
						locator_NEXT_pos=br.ReadBytes(theLength);
					break;
					case ParameterDataType.LOCATOR_NEXT_DATA:
						locator_NEXT_data=br.ReadBytes(theLength);
					break;
					case ParameterDataType.LOCAL_RL_PHASE:
						loc_RL_phase = br.ReadBytes(theLength);
						break;
					case ParameterDataType.LOCAL_NEXT_PHASE:
						loc_NEXT_phase = br.ReadBytes(theLength);
						break;
					case ParameterDataType.REMOTE_RL_PHASE:
						rem_RL_phase = br.ReadBytes(theLength);
						break;
					case ParameterDataType.REMOTE_NEXT_PHASE:
						rem_NEXT_phase = br.ReadBytes(theLength);
						break;
				}
			}
		}


		/// <summary>
		/// Returns a copy of every record inserted so far, or an empty array if nothing was
		/// inserted.
		/// </summary>
		public byte[] getBinStream(){
			return inputstream.ToArray();
		}
										
	}
}
