/*
 * Packs measurement arrays into byte buffers for storage and unpacks them again. Float readings
 * are scaled by 10 and truncated to short, so one decimal place survives. Several equal-length
 * curves are laid end to end in blocks of total_freq_pts. Each block is then delta-compressed by
 * deltaCompressShort into a 2-byte starting value followed by one signed byte per later point. The
 * matching get...FromByteArray methods reverse this through deltaDecompressShort, and both sides
 * treat a leading short of -10010 as a marker for data stored without delta compression. Plain
 * int, short, float and enum arrays are copied byte for byte in the machine's native order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Sigma.Model.Data;
using System.Runtime.InteropServices;
using System.IO;

namespace Talrevio.APIs.DatabaseModule
{
	public class DataConversion
	{
		
		/// <summary>
		/// get the pair1,2,pair3,6,pair4,5,pair7,8 in one byte array
		/// </summary>
		/// <param name="pair12"></param>
		/// <param name="pair36"></param>
		/// <param name="pair45"></param>
		/// <param name="pair78"></param>
		/// <param name="total_freq_pts"></param>
		/// <returns></returns>
		public static byte[] getBytesForPairWise(float[] pair12, float[] pair36, float[] pair45, float[] pair78, int total_freq_pts)
		{
			// The output holds four curves back to back: pair12 in [0, n), pair36 in [n, 2n),
			// pair45 in [2n, 3n) and pair78 in [3n, 4n), with n = total_freq_pts.
			// getPairWiseFromByteArray reads them back in this order, and each input must hold at
			// least n values or Array.Copy throws.
			int total_freq_pts_x_4 = total_freq_pts * 4;
			float[] pairWise = new float[total_freq_pts_x_4];
			
			Array.Copy(pair12, 0, pairWise, 0, total_freq_pts);
			Array.Copy(pair36, 0, pairWise, total_freq_pts, total_freq_pts);
			Array.Copy(pair45, 0, pairWise, total_freq_pts * 2, total_freq_pts);
			Array.Copy(pair78, 0, pairWise, total_freq_pts * 3, total_freq_pts);

			for (int i = 0; i < total_freq_pts_x_4; i++)
			{
				// Scaling by 10 before the truncating short cast keeps one decimal place, e.g.
				// 12.37 becomes 123.7 and then 123, which decodes to 12.3.
				pairWise[i] *= 10f;
			}

			// Each block of n values becomes n + 1 bytes, so the result is 4 * (n + 1) bytes long.
			return deltaCompressShort(getShortForFloatArray(pairWise), total_freq_pts);
		}


		/// <summary>
		/// get the pair1236 pair1245 pair1278 pair3645 pair3678 pair4578 in one byte array
		/// </summary>
		/// <param name="pair1236"></param>
		/// <param name="pair1245"></param>
		/// <param name="pair1278"></param>
		/// <param name="pair3645"></param>
		/// <param name="pair3678"></param>
		/// <param name="pair4578"></param>
		/// <param name="total_freq_pts"></param>
		/// <returns></returns>
		public static byte[] getBytesForPairCombo(float[] pair1236, float[] pair1245, float[] pair1278, 
													float[] pair3645, float[] pair3678, float[] pair4578, int total_freq_pts)
		{
			// Same scheme as getBytesForPairWise but with six blocks of n values, giving 6 * (n +
			// 1) bytes in the order getPairComboFromByteArray expects.
			int total_freq_pts_x_6 = total_freq_pts * 6;
			float[] pairCombo = new float[total_freq_pts_x_6];

			Array.Copy(pair1236, 0, pairCombo, 0, total_freq_pts);
			Array.Copy(pair1245, 0, pairCombo, total_freq_pts, total_freq_pts);
			Array.Copy(pair1278, 0, pairCombo, total_freq_pts * 2, total_freq_pts);
			Array.Copy(pair3645, 0, pairCombo, total_freq_pts * 3, total_freq_pts);
			Array.Copy(pair3678, 0, pairCombo, total_freq_pts * 4, total_freq_pts);
			Array.Copy(pair4578, 0, pairCombo, total_freq_pts * 5, total_freq_pts);

			for (int i = 0; i < total_freq_pts_x_6; i++)
			{
				pairCombo[i] *= 10f;
			}
			
			return deltaCompressShort(getShortForFloatArray(pairCombo), total_freq_pts);
		}

		/// <summary>
		/// get the array of pairCombo ACRF in one byte array
		/// </summary>
		/// <param name="pair1278"></param>
		/// <param name="pair3612"></param>
		/// <param name="pair4512"></param>
		/// <param name="pair4536"></param>
		/// <param name="pair7836"></param>
		/// <param name="pair7845"></param>
		/// <param name="pair7812"></param>
		/// <param name="pair1236"></param>
		/// <param name="pair1245"></param>
		/// <param name="pair3645"></param>
		/// <param name="pair3678"></param>
		/// <param name="pair4578"></param>
		/// <param name="total_freq_pts"></param>
		/// <returns></returns>
		public static byte[] getBytesForPairComboACRF(float[] pair1278, float[] pair3612, float[] pair4512, float[] pair4536, 
														float[] pair7836, float[] pair7845, float[] pair7812,
														float[] pair1236, float[] pair1245, float[] pair3645, float[] pair3678, float[] pair4578,
														int total_freq_pts)
		{
			// Encodes pair1278 through pair7845 as six blocks with the getBytesForPairCombo layout
			// and returns a separate copy of that buffer.
			byte[] original = DataConversion.getBytesForPairCombo(pair1278, pair3612, pair4512, pair4536, 
																	pair7836, pair7845, total_freq_pts);
			byte[] compressed = new byte[original.Length];
			Array.Copy(original, 0, compressed, 0, original.Length);
			return compressed;
		}

		/// <summary>
		/// Raw copy of every int in native byte order, 4 bytes each; getIntArrayFromByteArray
		/// reverses it.
		/// </summary>
		public static byte[] getBytesForIntArray(int[] int_arr)
		{
			byte[] ret = new byte[int_arr.Length * 4];
			Buffer.BlockCopy(int_arr, 0, ret, 0, ret.Length);
			return ret;
		}

		/// <summary>
		/// Each ResultType is stored as its underlying int value, 4 bytes each, so
		/// getEnumFromByteArray can cast the values back.
		/// </summary>
		public static byte[] getBytesForEnumArray(ResultType[] enum_array)
		{
			int[] int_array = new int[enum_array.Length];
			byte[] ret = new byte[enum_array.Length * 4];
			
			// convert from enum to int
			for(int i = 0; i < enum_array.Length; i++)
				int_array[i] = (int) enum_array[i];

			Buffer.BlockCopy(int_array, 0, ret, 0, ret.Length);
			return ret;
		}

		/// <summary>
		/// Copies only the first total_freq_pts ints; a shorter source makes Buffer.BlockCopy throw
		/// an ArgumentException.
		/// </summary>
		public static byte[] getBytesForIntArray(int[] int_arr, int total_freq_pts)
		{
			byte[] ret = new byte[total_freq_pts * 4];
			Buffer.BlockCopy(int_arr, 0, ret, 0, ret.Length);
			return ret;
		}

		/// <summary>
		/// Run-length encodes the steps between successive values as the first value followed by
		/// pairs of (difference, repeat count). For [10, 20, 30, 40, 45] the result is [10, 10, 3,
		/// 5, 1], meaning start at 10, add 10 three times, then add 5 once; getStepSizeFromByte
		/// expands it back.
		/// </summary>
		public static byte[] getBytesForStepSize(int[] int_arr, int total_freq_pts)
		{
			List<int> compressed = new List<int>();
			int prevDiff = 0;
			int prevArrIndex = 0;

			for (int i = 0; i < total_freq_pts; i++)
			{
				if (i == 0)//add the first index
				{
					compressed.Add(int_arr[i]);
					prevArrIndex = int_arr[i];
				}
				else
				{
					if ((int_arr[i] - prevArrIndex) == prevDiff)
					{
						// The step matches the current run, so the run's count, which is the last
						// element of the list, grows by one.
						compressed[compressed.Count - 1]++;
					}
					else
					{
						prevDiff = int_arr[i] - prevArrIndex;
						compressed.Add(prevDiff);
						compressed.Add(1);
					}
					// prevArrIndex advances by the step just recorded, so it again equals
					// int_arr[i] for the next comparison.
					prevArrIndex += prevDiff;
				}
			}
			int_arr = compressed.ToArray();

			byte[] ret = new byte[int_arr.Length * 4];
			Buffer.BlockCopy(int_arr, 0, ret, 0, ret.Length);
			return ret;
		}

		public static byte[] getBytesForShortArray(short[] s_arr)
		{
			byte[] ret = new byte[s_arr.Length * 2];
			Buffer.BlockCopy(s_arr, 0, ret, 0, ret.Length);
			return ret;
		}

		/// <summary>
		/// Copies only the first total_freq_pts shorts, 2 bytes each.
		/// </summary>
		public static byte[] getBytesForShortArray(short[] s_arr, int total_freq_pts)
		{
			byte[] ret = new byte[total_freq_pts * 2];
			Buffer.BlockCopy(s_arr, 0, ret, 0, ret.Length);
			return ret;
		}

		public static byte[] getBytesForFloatArray(float[] f_arr)
		{
			byte[] ret = new byte[f_arr.Length * 4];
			Buffer.BlockCopy(f_arr, 0, ret, 0, ret.Length);
			return ret;
		}

		/// <summary>
		/// Unlike the single-argument overload, this one scales by 10, truncates to short and
		/// delta-compresses a single block of total_freq_pts + 1 bytes;
		/// getFloatArrayFromByteArray(int, byte[]) decodes it.
		/// </summary>
		public static byte[] getBytesForFloatArray(float[] f_arr, int total_freq_pts)
		{
			float[] tempFloatArr = new float[total_freq_pts];
			for (int i = 0; i < total_freq_pts; i++)
			{
				tempFloatArr[i] = f_arr[i] * 10f;
			}

			return deltaCompressShort(getShortForFloatArray(tempFloatArr), total_freq_pts);
		}

		public static short[] getShortForFloatArray(float[] f_arr)
		{
			short[] ret = new short[f_arr.Length];
			for (int i = 0; i < f_arr.Length; i++)
			{
				// The cast truncates toward zero, e.g. -32.7 becomes -32.
				ret[i] = (short)f_arr[i];
			}
			return ret;
		}

		public static short[] getShortForIntArray(int[] i_arr)
		{
			short[] ret = new short[i_arr.Length];
			for (int i = 0; i < i_arr.Length; i++)
			{
				// Scales by 10 before the cast, so the value 7 is stored as 70.
				ret[i] = (short)(i_arr[i] * 10);
			}
			return ret;
		}

		public static short[] getShortForIntArray(int[] i_arr, int total_freq_pts)
		{
			short[] ret = new short[total_freq_pts];
			for (int i = 0; i < total_freq_pts; i++)
			{
				ret[i] = (short)(i_arr[i] * 10);
			}
			return ret;
		}

		/// <summary>
		/// get the pair12 pair36 pair45 pair78 float arr from the byte array
		/// </summary>
		/// <param name="total_freq_pts"></param>
		/// <param name="bytearray"></param>
		/// <param name="pair12"></param>
		/// <param name="pair36"></param>
		/// <param name="pair45"></param>
		/// <param name="pair78"></param>
		/// <returns></returns>
		public static void getPairWiseFromByteArray(out float[] pair12, out float[] pair36, out float[] pair45, out float[] pair78, int total_freq_pts, byte[] b_array)
		{
			// Undoes getBytesForPairWise: the decompressed shorts hold the four curves in
			// consecutive blocks of total_freq_pts, and each value is divided by 10 to restore one
			// decimal place.
			short[] f_array = deltaDecompressShort(b_array, total_freq_pts);
			int index = total_freq_pts;
			pair12 = new float[index];
			pair36 = new float[index];
			pair45 = new float[index];
			pair78 = new float[index];

			for (int i = 0; i < total_freq_pts; i++)
			{
				pair12[i] = f_array[i] / 10f;
				pair36[i] = f_array[i + total_freq_pts] / 10f;
				pair45[i] = f_array[i + total_freq_pts * 2] / 10f;
				pair78[i] = f_array[i + total_freq_pts * 3] / 10f;
			}
		}

		/// <summary>
		/// get the pair1236 pair1245 pair1278 pair3645 pair3678 pair4578 in one byte array
		/// </summary>
		/// <param name="pair1236"></param>
		/// <param name="pair1245"></param>
		/// <param name="pair1278"></param>
		/// <param name="pair3645"></param>
		/// <param name="pair3678"></param>
		/// <param name="pair4578"></param>
		/// <param name="total_freq_pts"></param>
		/// <returns></returns>
		public static void getPairComboFromByteArray(out float[] pair1236, out float[] pair1245, out float[] pair1278, 
													out float[] pair3645, out float[] pair3678, out float[] pair4578,
													int total_freq_pts, byte[] b_array)
		{
			// Reads six blocks in the order written by getBytesForPairCombo.
			short[] f_array = deltaDecompressShort(b_array, total_freq_pts);
			int index = total_freq_pts;
			pair1236 = new float[index];
			pair1245 = new float[index];
			pair1278 = new float[index];
			pair3645 = new float[index];
			pair3678 = new float[index];
			pair4578 = new float[index];

			for (int i = 0; i < total_freq_pts; i++)
			{
				pair1236[i] = f_array[i] / 10f;
				pair1245[i] = f_array[i + total_freq_pts] / 10f;
				pair1278[i] = f_array[i + total_freq_pts * 2] / 10f;
				pair3645[i] = f_array[i + total_freq_pts * 3] / 10f;
				pair3678[i] = f_array[i + total_freq_pts * 4] / 10f;
				pair4578[i] = f_array[i + total_freq_pts * 5] / 10f;
			}
		}

		/// <summary>
		/// get the array of pairCombo ACRF in one byte array
		/// </summary>
		/// <param name="pair1278"></param>
		/// <param name="pair3612"></param>
		/// <param name="pair4512"></param>
		/// <param name="pair4536"></param>
		/// <param name="pair7836"></param>
		/// <param name="pair7845"></param>
		/// <param name="pair7812"></param>
		/// <param name="pair1236"></param>
		/// <param name="pair1245"></param>
		/// <param name="pair3645"></param>
		/// <param name="pair3678"></param>
		/// <param name="pair4578"></param>
		/// <param name="total_freq_pts"></param>
		/// <returns></returns>
		public static void getPairComboACRFFromByteArray(out float[] pair1278, out float[] pair3612, out float[] pair4512, out float[] pair4536,
														out float[] pair7836, out float[] pair7845, out float[] pair7812,
														out float[] pair1236, out float[] pair1245, out float[] pair3645, out float[] pair3678, out float[] pair4578,
														int total_freq_pts, byte[] b_array)
		{
			// Decodes from a private copy of b_array; the first getPairComboFromByteArray call
			// fills the first six out arrays and the second call fills the remaining six.
			int index = total_freq_pts;
			byte[] b_array_copy = new byte[b_array.Length];
			Buffer.BlockCopy(b_array, 0, b_array_copy, 0, b_array.Length);
			getPairComboFromByteArray(out pair1278, out pair3612, out pair4512, out pair4536, out pair7836, out pair7845,
										total_freq_pts, b_array_copy);
			
			pair7812 = new float[index];
			pair1236 = new float[index];
			pair1245 = new float[index];
			pair3645 = new float[index];
			pair3678 = new float[index];
			pair4578 = new float[index];

			getPairComboFromByteArray(out pair7812, out pair1236, out pair1245,
										out pair3645, out pair3678, out pair4578,
										total_freq_pts, b_array_copy);
		}

		/// <summary>
		/// Decodes a buffer written by getBytesForFloatArray(float[], int) back to readings with
		/// one decimal place.
		/// </summary>
		public static float[] getFloatArrayFromByteArray(int total_freq_pts, byte[] b_array)
		{
			//check if it is uncompressed data
			if ((short)(b_array[1] << 8 | b_array[0]) == -10010)
			{
				// Uncompressed case, with the marker read from bytes 0 and 1 in little-endian
				// order. The result starts with -1001, which is the marker -10010 divided by 10,
				// followed by every later 2-byte value divided by 10. Its length therefore follows
				// b_array rather than total_freq_pts.
				List<float> f_arr = new List<float>(100);
				f_arr.Add((float)-1001);
				for (int i = 2; i < b_array.Length; i = i + 2)
				{
					short val = (short)(b_array[i + 1] << 8 | b_array[i]);
					f_arr.Add(val / 10f);
				}
				return f_arr.ToArray();
			}

			// The array is sized from the decoded length, but only the first total_freq_pts
			// entries are converted; any further entries stay 0.
			short[] s_arr = deltaDecompressShort(b_array, total_freq_pts);
			float[] f_array = new float[s_arr.Length];
			for (int i = 0; i < total_freq_pts; i++)
			{
				f_array[i] = s_arr[i] / 10f;
			}
			return f_array;
		}

		/// <summary>
		/// b_array.Length must be a multiple of 4, otherwise the destination is too small and
		/// Buffer.BlockCopy throws.
		/// </summary>
		public static int[] getIntArrayFromByteArray(byte[] b_array)
		{
			int[] int_array = new int[b_array.Length / 4];
			Buffer.BlockCopy(b_array, 0, int_array, 0, b_array.Length);
			return int_array;
		}

		/// <summary>
		/// b_array.Length must be a multiple of 2 for the same reason.
		/// </summary>
		public static short[] getShortArrayFromByteArray(byte[] b_array)
		{
			short[] s_array = new short[b_array.Length / 2];
			Buffer.BlockCopy(b_array, 0, s_array, 0, b_array.Length);
			return s_array;
		}

		public static float[] getFloatArrayFromByteArray(byte[] b_array)
		{
			float[] f_array = new float[b_array.Length / 4];
			Buffer.BlockCopy(b_array, 0, f_array, 0, b_array.Length);
			return f_array;
		}

		/// <summary>
		/// b_array.Length must be a multiple of 4; values are cast without checking that they name
		/// a defined ResultType.
		/// </summary>
		public static ResultType[] getEnumFromByteArray(byte[] b_array)
		{
			ResultType[] e_array = new ResultType[b_array.Length / 4];
			int[] iarr = new int[b_array.Length / 4];
			Buffer.BlockCopy(b_array, 0, iarr, 0, b_array.Length);
			
			// cast it to int because blockcopy is only dealing in bytes, and we only want to cast ints to the enum
			for (int i = 0; i < e_array.Length; i++)
			{
				e_array[i] = (ResultType)iarr[i];
			}
			
			return e_array;
		}

		/// <summary>
		/// Expands the output of getBytesForStepSize. The first int seeds element 0, then each
		/// (difference, count) pair appends count values, each equal to the previous value plus
		/// difference, until the stream ends. For [10, 10, 3, 5, 1] this yields 10, 20, 30, 40, 45.
		/// The counts must add up to no more than total_freq_pts - 1, or the index runs past the
		/// array.
		/// </summary>
		public static int[] getStepSizeFromByte(byte[] b_arr, int total_freq_pts)
		{
			int[] uncompressedArr = new int[total_freq_pts];
			int uncompressedArrIndex = 0;
			MemoryStream ms = new MemoryStream(b_arr);
			BinaryReader br = new BinaryReader(ms);
			
			uncompressedArr[uncompressedArrIndex] = br.ReadInt32();
			uncompressedArrIndex++;

			while (ms.Position != ms.Length)
			{
				int diff = br.ReadInt32();
				int reps = br.ReadInt32();
				for (int i = 0; i < reps; i++)
				{
					uncompressedArr[uncompressedArrIndex] = uncompressedArr[uncompressedArrIndex - 1] + diff;
					uncompressedArrIndex++;
				}
			}
			return uncompressedArr;
		}

		/// <summary>
		/// Writes each short as 2 bytes via BitConverter in the machine's byte order, for whole
		/// blocks of total_freq_pts values only; used for data that carries the -10010 marker.
		/// </summary>
		private static byte[] shortArrayToByteArray(short[] s_arr, int total_freq_pts)
		{			
			int j = 0;
			byte[] ret = new byte[s_arr.Length * 2];
			short totalVal = 0;
			for (int i = 0; i < s_arr.Length / total_freq_pts; i++)
			{
				for (int p = 0; p < total_freq_pts; p++)
				{
					totalVal = s_arr[(p + total_freq_pts * i)];
					Array.Copy(BitConverter.GetBytes(totalVal), 0, ret, j, Marshal.SizeOf(typeof(short)));
					j = j + 2;
				}
			}
			return ret;
		}

		/// <summary>
		/// Delta encoding per block of total_freq_pts shorts. The first value is stored as 2 bytes,
		/// and every later value as a one-byte signed step from the value the decoder will have
		/// rebuilt so far, clamped to -128..127. Each block therefore takes total_freq_pts + 1
		/// bytes, and s_arr.Length should be a multiple of total_freq_pts.
		/// </summary>
		private static byte[] deltaCompressShort(short[] s_arr, int total_freq_pts)
		{
			//check if it is uncompressed data
			
			if (s_arr[0] == -10010)
			{
				// A leading -10010 means the data is written as plain 2-byte values, so the marker
				// itself ends up in the first two bytes for deltaDecompressShort to detect.
				return shortArrayToByteArray(s_arr, total_freq_pts);
			}

			int j = 0;
			int bytes_per_set = 0;
			bytes_per_set = total_freq_pts + 1;
			byte[] ret = new byte[bytes_per_set * s_arr.Length / total_freq_pts];
			short prev_total_val = 0;

			for (int i = 0; i < (s_arr.Length / total_freq_pts); i++)
			{
				for (int p = 0; p < total_freq_pts; p++)
				{
					if (p == 0)
					{
						prev_total_val = s_arr[(p + (total_freq_pts * i))];
						Array.Copy(BitConverter.GetBytes(prev_total_val), 0, ret, j, Marshal.SizeOf(typeof(short)));
						j = j + 2;
					}
					else
					{
						if (s_arr[(p + (total_freq_pts * i))] >= prev_total_val)
						{
							if ((s_arr[(p + (total_freq_pts * i))]) - prev_total_val > 127)
							{
								ret[j] = 127;
							}
							else
							{
								ret[j] = (byte)(s_arr[(p + (total_freq_pts * i))] - prev_total_val);
							}
						}
						else
						{
							if (s_arr[(p + (total_freq_pts * i))] - prev_total_val < -128)
							{
								ret[j] = 128; //-128
							}
							else
							{
								// A negative step is stored as 256 + diff, so 90 after 100 stores
								// 246, which reads back as (sbyte) -10.
								ret[j] = (byte)(256 + (s_arr[(p + (total_freq_pts * i))]) - prev_total_val);
							}
						}
						// prev_total_val follows the clamped step rather than the true value, so
						// clipping errors do not accumulate. For example, 100, 300, 310 encodes as
						// 100, then +127 (reaching 227), then +83, and decodes to 100, 227, 310.
						prev_total_val += (sbyte)ret[j];
						j++;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Reverse of shortArrayToByteArray; reads 2-byte values in machine byte order for whole
		/// blocks of total_freq_pts only.
		/// </summary>
		private static short[] byteArrayToShortArray(byte[] b_arr, int total_freq_pts)
		{
			int j = 0;
			short[] ret = new short[b_arr.Length/2];
			for (int i = 0; i < (ret.Length / total_freq_pts); i++)
			{
				for (int p = 0; p < total_freq_pts; p++)
				{
					ret[p + (i * total_freq_pts)] = BitConverter.ToInt16(b_arr, j);
					j = j + 2;
				}
			}

			return ret;
		}

		/// <summary>
		/// Reverse of deltaCompressShort. With total_freq_pts + 1 bytes per block, the block count
		/// is b_arr.Length / (total_freq_pts + 1). Each block starts with a 2-byte value and adds
		/// one signed-byte step per later point.
		/// </summary>
		private static short[] deltaDecompressShort(byte[] b_arr, int total_freq_pts)
		{
			int j = 0;
			int bytes_per_set = 0;
			short firstCheck = BitConverter.ToInt16(b_arr, 0);

			//check if it is uncompressed data
			if (firstCheck == -10010)
			{
				// A buffer starting with -10010 holds plain 2-byte values, marker included.
				return byteArrayToShortArray(b_arr, total_freq_pts);
			}

			bytes_per_set = total_freq_pts + 1;
			short[] ret = new short[(total_freq_pts * b_arr.Length / bytes_per_set)];


			for (int i = 0; i < (b_arr.Length / bytes_per_set); i++)
			{
				for (int p = 0; p < total_freq_pts; p++)
				{
					if (p == 0)
					{
						ret[p + (i * total_freq_pts)] = BitConverter.ToInt16(b_arr, j);
						j = j + 2;
					}
					else
					{
						// The byte is reinterpreted as sbyte, so 246 adds -10; the sum is cast
						// back to short.
						ret[p + (i * total_freq_pts)] = (short)(ret[p-1+(i*total_freq_pts)] + (sbyte)b_arr[j]);
						j++;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Rounds a value to 1 decimal place
		/// </summary>
		/// <param name="value">Value to be rounded</param>
		/// <returns>Value rounded to 1 decimal place</returns>
		public static double roundOneDecimal(float value)
		{
			// Rounds half away from zero on the tenths: 2.25 gives 22.5 + 0.5 = 23 and -2.25 gives
			// -23, so the results are 2.3 and -2.3. The final Math.Round trims the error that
			// appears when the float quotient is widened to double.
			int valueAfter10x;
			if (value >= 0)
			{
				valueAfter10x = (int) (value * 10 + 0.5);
			}
			else
			{
				valueAfter10x = (int) (value * 10 - 0.5);
			}
			return Math.Round((double) (valueAfter10x/10f), 1);
		}

		/// <summary>
		/// The same rounding for a double value.
		/// </summary>
		public static double roundOneDecimal(double value)
		{
			// Uses long so that larger doubles still fit after scaling by 10.
			long valueAfter10x;
			if (value >= 0)
			{
				valueAfter10x = (long) (value * 10 + 0.5);
			}
			else
			{
				valueAfter10x = (long) (value * 10 - 0.5);
			}
			return Math.Round(valueAfter10x / 10.0, 1);
		}

		public static int roundOneDecimalToInt32(float value, short multiplier)
		{
			// Returns the rounded value times 10, truncated, e.g. 2.25 becomes 23.
			return (int)(DataConversion.roundOneDecimal(value) * 10); 
		}

		public static short roundOneDecimalToShort(float value, short multiplier)
		{
			return (short)(DataConversion.roundOneDecimal(value) * 10);
		}

		public static short roundtwoDecimalToShort(float value)
		{
			// Math.Round rounds midpoints to even by default on the widened double, and the cast
			// truncates; revertRoundedTwoDecimal divides by 100 again.
			return (short)(Math.Round(value, 2) * 100); //2 decimal place and * 100
		}

		public static short roundthreedecimalToShort(float value)
		{
			return (short)(Math.Round(value, 3) * 1000); //3 decimal place and * 1000
		}

		/// <summary>
		/// Reverses the tenths scaling, e.g. 23 gives 2.3.
		/// </summary>
		public static float revertRoundedShort(int value)
		{
			return ((float)value) / 10f;			
		}

		public static float revertRoundedTwoDecimal(int value)
		{
			return ((float)value) / 100f;
		}

		public static float revertRoundedThreeDecimal(int value)
		{
			return ((float)value) / 1000f;
		}
	}
}
