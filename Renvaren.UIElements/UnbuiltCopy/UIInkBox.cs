namespace Renvaren.UIElements
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.Globalization;
	using System.IO;
	using System.Runtime.InteropServices;
	using System.Text;
	using System.Windows.Forms;
	using System.Xml;
	using System.Xml.Serialization;

	using Renvaren.Drawing;
	using Renvaren.UIElements.Internals;
	using Renvaren.UIElements.Themes;

	/// <summary>
	/// Represents an ink box element.
	/// </summary>
	public partial class UIInkBox : UIScrollView
	{
		#region bitmap structures
		private struct BITMAPFILEHEADER
		{
			public ushort bfType;
			public uint bfSize;
			public ushort bfReserved1;
			public ushort bfReserved2;
			public uint bfOffBits;

			public void Init()
			{
				bfType = 0x4D42; //'BM'
				bfSize = 0;
				bfReserved1 = 0;
				bfReserved2 = 0;
				bfOffBits = 14 + 40 + (4 * 2);
			}

			public void Write(BinaryWriter stream)
			{
				stream.Write(bfType);
				stream.Write(bfSize);
				stream.Write(bfReserved1);
				stream.Write(bfReserved2);
				stream.Write(bfOffBits);
			}

			public int Read(BinaryReader stream)
			{
				bfType = stream.ReadUInt16();
				if (bfType != 0x4D42)
				{
					throw new NotSupportedException("Passed image format not supported!");
				}
				bfSize = stream.ReadUInt32();
				bfReserved1 = stream.ReadUInt16();
				bfReserved2 = stream.ReadUInt16();
				bfOffBits = stream.ReadUInt32();
				return 14;
			}
		}
		private struct BITMAPINFOHEADER
		{
			public int biSize;
			public int biWidth;
			public int biHeight;
			public ushort biPlanes;
			public ushort biBitCount;
			public uint biCompression;
			public uint biSizeImage;
			public int biXPelsPerMeter;
			public int biYPelsPerMeter;
			public uint biClrUsed;
			public uint biClrImportant;

			public void Init()
			{
				biSize = 40;
				biWidth = 0;
				biHeight = 0;
				biPlanes = 1;
				biBitCount = 1;
				biCompression = 0;
				biSizeImage = 0;
				biXPelsPerMeter = 3780;
				biYPelsPerMeter = 3780;
				biClrUsed = 2;
				biClrImportant = 0;
			}

			public void Write(BinaryWriter stream)
			{
				stream.Write(biSize);
				stream.Write(biWidth);
				stream.Write(biHeight);
				stream.Write(biPlanes);
				stream.Write(biBitCount);
				stream.Write(biCompression);
				stream.Write(biSizeImage);
				stream.Write(biXPelsPerMeter);
				stream.Write(biYPelsPerMeter);
				stream.Write(biClrUsed);
				stream.Write(biClrImportant);
			}

			public int Read(BinaryReader stream)
			{
				biSize = stream.ReadInt32();
				biWidth = stream.ReadInt32();
				biHeight = stream.ReadInt32();
				biPlanes = stream.ReadUInt16();
				biBitCount = stream.ReadUInt16();
				biCompression = stream.ReadUInt32();
				biSizeImage = stream.ReadUInt32();
				biXPelsPerMeter = stream.ReadInt32();
				biYPelsPerMeter = stream.ReadInt32();
				biClrUsed = stream.ReadUInt32();
				biClrImportant = stream.ReadUInt32();
				return 40;
			}
		}
		private struct BITMAPINFO
		{
			public BITMAPINFOHEADER bmiHeader;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
			public NativeMethods.RGBQUAD[] bmiColors;

			public void Init()
			{
				bmiHeader.Init();
				bmiColors = new NativeMethods.RGBQUAD[256];
				bmiColors[0] = new NativeMethods.RGBQUAD(0xFF, 0xFF, 0xFF);
				bmiColors[1] = new NativeMethods.RGBQUAD(0x00, 0x00, 0x00);
			}

			public void Write(BinaryWriter stream)
			{
				bmiHeader.Write(stream);
				bmiColors[0].Write(stream);
				bmiColors[1].Write(stream);
			}

			public int Read(BinaryReader stream)
			{
				int size = bmiHeader.Read(stream);
				int clrUsed = 0;
				if (bmiHeader.biBitCount <= 8)
				{
					clrUsed = (int)bmiHeader.biClrUsed;
					if (clrUsed == 0)
					{
						clrUsed = 1 << bmiHeader.biBitCount;
					}
				}
				else if (bmiHeader.biCompression == 3)
				{
					clrUsed = 3;
				}
				else if (bmiHeader.biCompression == 6)
				{
					clrUsed = 4;
				}

				if (clrUsed > 0)
				{
					for (int i = 0; i < clrUsed; ++i)
					{
						size += bmiColors[i].Read(stream);
					}
				}
				return size;
			}
		}
		private struct BMPHEADER
		{
			public BITMAPFILEHEADER header;
			public BITMAPINFO info;

			public void Init()
			{
				header.Init();
				info.Init();
			}

			public void Write(BinaryWriter stream)
			{
				header.Write(stream);
				info.Write(stream);
			}

			public void Read(BinaryReader stream)
			{
				int streamPos = header.Read(stream);
				streamPos += info.Read(stream);
				int remaining = (int)(header.bfOffBits - streamPos);
				if (remaining > 0)
				{
					byte[] rem = stream.ReadBytes(remaining);
				}
			}
		}
		private struct BINARYHEADER
		{
			public int iWidth;
			public int iHeight;
			public NativeMethods.RGBQUAD cBackground;
			public NativeMethods.RGBQUAD cForeground;

			public void Init()
			{
				iWidth = 0;
				iHeight = 0;
				cBackground = new NativeMethods.RGBQUAD(0xFF, 0xFF, 0xFF);
				cForeground = new NativeMethods.RGBQUAD(0x00, 0x00, 0x00);
			}

			public void Write(BinaryWriter stream)
			{
				stream.Write(iWidth);
				stream.Write(iHeight);
				cBackground.Write(stream);
				cForeground.Write(stream);
			}

			public void Read(BinaryReader stream)
			{
				iWidth = stream.ReadInt32();
				iHeight = stream.ReadInt32();
				cBackground.Read(stream);
				cForeground.Read(stream);
			}
		}
		#endregion

		/// <summary>
		/// SVG related classes and structs. Where <see cref="Parser"/> facilitates loading and saving SVG image information and 
		/// the rest of the classes are related to SVG data representation.
		/// </summary>
		public class SVG
		{

			#region Parser

			internal class Parser
			{
				#region Public and Internal Methods

				/// <summary>
				/// Loads SVG image data from the specified stream.
				/// </summary>
				/// <param name="input">Stream from which to load SVG image information.</param>
				/// <param name="paths">Collection to which to load SVG path information.</param>
				public static PointF? Load(Stream input, IList<SVGPathInfo> paths)
				{
					using (XmlReader reader = XmlReader.Create(input))
					{
						PointF? result = null;

						while (reader.Read())
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								if (reader.LocalName == cPathElementName)
								{
									LoadPathElement(reader, paths);
								}
								else if (reader.LocalName == cSvgElementName)
								{
									result = ReadViewPort(reader);
								}
							}
						}
						return result;
					}
				}

				/// <summary>
				/// Saves SVG image data into the specified stream.
				/// </summary>
				/// <param name="output">Stream into which to save SVG information.</param>
				/// <param name="paths">Collection of SVG path information.</param>
				/// <param name="viewport">Size of the the viewport for the SVG image.</param>
				public static void Save(Stream output, IList<SVGPathInfo> paths, PointF viewport)
				{
					if (paths == null)
					{
						return;
					}
					StringBuilder outputString = new StringBuilder(string.Format(CultureInfo.InvariantCulture, cSVGHeaderFmt, viewport.X, viewport.Y));

					foreach (var path in paths)
					{
						string pathData = ConstructPathData(path.PathData);
						if (pathData != null)
						{
							string strColor = GetColorStringValue(path.Color.ToArgb());
							outputString.AppendFormat(CultureInfo.InvariantCulture, cSVGPathFmt, pathData, path.Width, strColor);
						}
					}
					outputString.Append(cSVGFooter);
					UTF8Encoding encoding = new UTF8Encoding();
					byte[] image = encoding.GetBytes(outputString.ToString());
					if (output != null)
					{
						output.Write(image, 0, image.Length);
					}
				}

				#endregion

				#region Helpers

				private static PointF? ReadViewPort(XmlReader reader)
				{
					PointF? result = null;
					string strAttribute = reader.GetAttribute(cViewBoxAttribute);
					if (strAttribute != null)
					{
						string[] attributeParts = strAttribute.Split(new char[] { ' ', ',' });
						float[] attributeValues = new float[4];
						int valuesIndex = 0;

						for (int i = 0; i < attributeParts.Length; i++)
						{
							if (!string.IsNullOrEmpty(attributeParts[i]))
							{
								if (!TryParseFloat(attributeParts[i], out attributeValues[valuesIndex]))
								{
									// if we will not be able to convert a string to float we should fail and use default size and view
									break;
								}

								valuesIndex++;
								if (valuesIndex == 4)
								{
									PointF viewBoxSize = new PointF(attributeValues[2] - attributeValues[0], attributeValues[3] - attributeValues[1]);
									if (viewBoxSize.X > 0 && viewBoxSize.Y > 0)
									{
										result = viewBoxSize;
									}
									break;
								}
							}
						}
					}
					return result;
				}

				private static void LoadPathElement(XmlReader reader, IList<SVGPathInfo> paths)
				{
					int rgbColor = 0;
					float width = 1;
					string strAttribute;

					strAttribute = reader.GetAttribute(cPathDataAttribute);
					if (strAttribute == null)
					{
						return;
					}
					IList<PointF> pathData = ParsePathData(strAttribute);
					if (pathData == null)
					{
						return;
					}
					strAttribute = reader.GetAttribute(cStrokeWidthAttribute);
					if (strAttribute != null && !TryParseFloat(strAttribute, out width))
					{
						width = 1;
					}
					strAttribute = reader.GetAttribute(cStrokeColorAttribute);
					if (strAttribute != null)
					{
						rgbColor = TryParseColor(strAttribute);
					}
					paths.Add(new SVGPathInfo() { Width = width, Color = Color.FromArgb(unchecked((int)0xff000000) | rgbColor), PathData = pathData });
				}

				private enum PathDataParserStates
				{
					Init,
					ReadCoordinatePair,
					ReadSingleCoordinate,
					ReadWhiteSpace,
					ReadNextCommandOrCoordinates,
					ExecuteCommand
				};

				private static IList<PointF> ParsePathData(string data)
				{
					List<PointF> points = new List<PointF>();
					PointF currentPoint = new PointF(0, 0);
					PointF newPoint = new PointF(0, 0);
					float singleCoord = 0;
					char command = 'M';
					int pos = 0;
					int length = data.Length;
					int errorPos = -1;
					PathDataParserStates state = PathDataParserStates.Init;

					pos = SkipWhitespace(data, pos);
					while (pos < length)
					{
						char ch = data[pos];
						switch (state)
						{
							case PathDataParserStates.Init:
								// initial state, data must start with M or m
								switch (ch)
								{
									case 'M':
									case 'm':
										pos = SkipWhitespace(data, pos + 1);
										state = PathDataParserStates.ReadCoordinatePair;
										newPoint.X = 0;
										newPoint.Y = 0;
										singleCoord = 0;
										command = 'M';
										break;
									default:
										// missing beginning move data, return null
										return null;
								}
								break;
							case PathDataParserStates.ReadCoordinatePair:
								pos = ReadNumber(data, pos, out singleCoord);
								newPoint.X = singleCoord;
								if (pos < length)
								{
									pos = SkipWhitespace(data, pos);
								}
								if (pos < length)
								{
									if (data[pos] == ',')
									{
										// read whitespace
										pos = SkipWhitespace(data, pos + 1);
									}
									if (pos < length)
									{
										pos = ReadNumber(data, pos, out singleCoord);
										newPoint.Y = singleCoord;
									}
								}
								state = PathDataParserStates.ExecuteCommand;
								break;
							case PathDataParserStates.ReadSingleCoordinate:
								pos = ReadNumber(data, pos, out singleCoord);
								state = PathDataParserStates.ExecuteCommand;
								break;
							case PathDataParserStates.ExecuteCommand:
								currentPoint = ExecuteCommand(command, newPoint, currentPoint, singleCoord, points);
								state = PathDataParserStates.ReadNextCommandOrCoordinates;
								newPoint.X = 0;
								newPoint.Y = 0;
								singleCoord = 0;
								break;
							case PathDataParserStates.ReadNextCommandOrCoordinates:
								pos = SkipWhitespace(data, pos);
								if (pos < length)
								{
									ch = data[pos];
									if (ch == 'L' || ch == 'l')
									{
										command = ch;
										state = PathDataParserStates.ReadCoordinatePair;
										++pos;
									}
									else if (ch == 'H' || ch == 'h' || ch == 'V' || ch == 'v')
									{
										command = ch;
										state = PathDataParserStates.ReadSingleCoordinate;
										++pos;
									}
									else if (ch == 'Z' || ch == 'z')
									{
										// end of the path data
										pos = length;
										break;
									}
									else if (ch == 'M' || ch == 'm')
									{
										//Multiple Movetos are currently not supported. Fail and use defaults.
										return null;
									}
									else if (ch == 'A' || ch == 'a' || ch == 'Q' || ch == 'q' || ch == 'T' || ch == 't' || ch == 'C' || ch == 'c' || ch == 'S' || ch == 's')
									{
										// end of the supported data, just convert it to l or L, should fail there, but we are optimistic here
										command = char.IsLower(ch) ? 'l' : 'L';
										state = PathDataParserStates.ReadCoordinatePair;
										++pos;
									}
									else
									{
										if (errorPos == pos)
										{
											// there is an error in content, just throw away the path data and return what's there right now
											return null;
										}
										if (ch == ',')
										{
											++pos;
										}
										else
										{
											errorPos = pos;
										}
										if (command == 'M' || command == 'm')
										{
											command = 'L';
											state = PathDataParserStates.ReadCoordinatePair;
										}
										else if (command == 'H' || command == 'h' || command == 'V' || command == 'v')
										{
											state = PathDataParserStates.ReadSingleCoordinate;
										}
										else
										{
											state = PathDataParserStates.ReadCoordinatePair;
										}
									}
									pos = SkipWhitespace(data, pos);
								}
								break;
						}
					}
					if (state == PathDataParserStates.ExecuteCommand)
					{
						ExecuteCommand(command, newPoint, currentPoint, singleCoord, points);
					}
					return points;
				}

				private static PointF ExecuteCommand(char command, PointF newPoint, PointF currentPoint, float singleCoord, IList<PointF> points)
				{
					// first, handle point-specific coordinates
					if (command == 'V' || command == 'v')
					{
						newPoint.X = currentPoint.X;

						if (command == 'V')
						{
							newPoint.Y = singleCoord;
						}
						else
						{
							newPoint.Y = currentPoint.Y + singleCoord;
						}
					}
					else if (command == 'H' || command == 'h')
					{
						if (command == 'H')
						{
							newPoint.X = singleCoord;
						}
						else
						{
							newPoint.X = currentPoint.X + singleCoord;
						}
						newPoint.Y = currentPoint.Y;
					}
					else if (command >= 'a')
					{
						// convert relative commands to absolute by adding the last position inside the command method
						newPoint.X += currentPoint.X;
						newPoint.Y += currentPoint.Y;
					}
					points.Add(newPoint);
					return newPoint;
				}

				private static int SkipWhitespace(string data, int pos)
				{
					int length = data.Length;
					// skip spaces, tabs, \r and \n
					while (pos < length)
					{
						char ch = data[pos];
						if (ch == ' ' || ch == '\t' || ch == '\r' || ch == '\n')
						{
							++pos;
						}
						else
						{
							break;
						}
					}
					return pos;
				}

				private static int ReadNumber(string data, int pos, out float number)
				{
					number = 0;

					try
					{
						int start = pos;
						int length = data.Length;
						int sign = pos;
						int reading = 0; // 0 - integral part, 1 - fractional part, 2 - exponent
						int digitsRead = 0;

						while (pos < length)
						{
							char ch = data[pos];
							if (pos == sign && (ch == '-' || ch == '+'))
							{
								// leading sign
							}
							else if (ch >= '0' && ch <= '9')
							{
								++digitsRead;
							}
							else if (ch == '.' && reading == 0)
							{
								reading = 1;
							}
							else if ((ch == 'e' || ch == 'E') && reading != 2 && digitsRead > 1)
							{
								reading = 2;
								sign = pos + 1;
							}
							else
							{
								break;
							}
							++pos;
						}

						string strNumber = data.Substring(start, pos - start);
						TryParseFloat(strNumber, out number);
					}
					catch
					{
					}
					return pos;
				}

				#endregion

				#region SVG helpers

				private static string ConstructPathData(IList<PointF> points)
				{
					if (points.Count > 0)
					{
						StringBuilder str = new StringBuilder(cPathDataBegin);

						foreach (PointF p in points)
						{
							str.Append(' ');
							str.Append(p.X.ToString(CultureInfo.InvariantCulture));
							str.Append(',');
							str.Append(p.Y.ToString(CultureInfo.InvariantCulture));
						}
						return str.ToString();
					}
					return null;
				}

				private static int TryParseColor(string strColor)
				{
					int rgbColor = 0;
					if (strColor.Length > 0 && strColor[0] == '#')
					{
						if (strColor.Length == 4)
						{
							strColor = new string(new char[] { '#', strColor[1], strColor[1], strColor[2], strColor[2], strColor[3], strColor[3] });
						}
						if (strColor.Length == 7)
						{
							try
							{
								rgbColor = Convert.ToInt32(strColor.Substring(1), 16);
							}
							catch
							{
								rgbColor = 0;
							}
						}
					}
					else if (strColor.StartsWith("rgb(", StringComparison.OrdinalIgnoreCase))
					{
						rgbColor = 0;
					}
					else if (!sColorNameValues.TryGetValue(strColor, out rgbColor))
					{
						rgbColor = 0;
					}
					return rgbColor;
				}

				private static string GetColorStringValue(int color)
				{
					// Just clean the top 8 bits, as we have no use of the alpha component.
					return string.Format(CultureInfo.InvariantCulture, "#{0:x6}", color & 0x00ffffff);
				}

				private static bool TryParseFloat(string strFloat, out float value)
				{
					bool result = true;
					value = 0;
					try
					{
						value = float.Parse(strFloat, CultureInfo.InvariantCulture);
					}
					catch
					{
						result = false;
					}
					return result;
				}

				private static string cPathElementName = "path";
				private static string cSvgElementName = "svg";
				private static string cStrokeWidthAttribute = "stroke-width";
				private static string cViewBoxAttribute = "viewBox";
				private static string cPathDataAttribute = "d";
				private static string cStrokeColorAttribute = "stroke";
				private static string cPathDataBegin = "M";
				private static Dictionary<string, int> sColorNameValues = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
				{
					{"aqua",    0x00ffff},
					{"black",   0x000000},
					{"blue",    0x0000ff},
					{"fuchsia", 0xff00ff},
					{"gray",    0x808080},
					{"green",   0x008000},
					{"lime",    0x00ff00},
					{"maroon",  0x800000},
					{"navy",    0x000080},
					{"olive",   0x808000},
					{"purple",  0x800080},
					{"red",     0xff0000},
					{"silver",  0xc0c0c0},
					{"teal",    0x008080},
					{"white",   0xffffff},
					{"yellow",  0xffff00}
				};

				private static string cSVGHeaderFmt = "<?xml version=\"1.0\" standalone=\"no\"?>\r\n<svg xmlns=\"http://www.w3.org/2000/svg\" baseProfile=\"tiny\" viewBox=\"0, 0, {0}, {1}\">\r\n";
				private static string cSVGPathFmt = "\t\t<path d=\"{0}\" fill=\"none\" stroke-width=\"{1}\" stroke=\"{2}\" />\r\n";
				private static string cSVGFooter = "</svg>";

				#endregion
			}
			#endregion

			/// <summary>
			/// Holds information for the SVG path.
			/// </summary>
			public class SVGPathInfo
			{
				#region Public data members

				private Color m_color;

				/// <summary>
				/// Represents the color of the SVG path.
				/// </summary>
				public Color Color
				{
					get { return m_color; }
					set { m_color = value; }
				}

				private float m_width;

				/// <summary>
				/// Represents the width of the SVG path stroke.
				/// </summary>
				public float Width
				{
					get { return m_width; }
					set { m_width = value; }
				}

				private IList<PointF> m_pathData;

				/// <summary>
				/// Represents the collection of points that make up the SVG path.
				/// </summary>
				public IList<PointF> PathData
				{
					get { return m_pathData; }
					set { m_pathData = value; }
				}

				#endregion

				/// <summary>
				/// Initializes a new instance of the class.
				/// </summary>
				public SVGPathInfo()
				{
					PathData = new List<PointF>();
					Width = 1;
				}
			}

			/// <summary>
			/// A two-dimensional point that uses floating point values for its coordinates.
			/// </summary>
			public struct PointF
			{
				#region Data members

				/// <summary>
				/// Accessor for an empty point.
				/// </summary>
				public readonly static PointF Empty;

				private float m_x;
				private float m_y;

				#endregion

				static PointF()
				{
					Empty = new PointF();
				}

				/// <summary>
				/// Initializes a new instance of the struct.
				/// </summary>
				/// <param name="x">The horizontal position of the point.</param>
				/// <param name="y">The vertical position of the point.</param>
				public PointF(float x, float y)
				{
					this.m_x = x;
					this.m_y = y;
				}

				/// <summary>
				/// Gets or sets the x-axis value of the point.
				/// </summary>
				public float X
				{
					get { return m_x; }
					set { m_x = value; }
				}

				/// <summary>
				/// Gets or sets the y-axis value of the point.
				/// </summary>
				public float Y
				{
					get { return m_y; }
					set { m_y = value; }
				}

				/// <summary>
				/// Gets a value indicating whether this point has coordinates 
				/// of (0, 0).
				/// </summary>
				/// <value>This property returns true when this point has both 
				/// an x-coordinate and a y-coordinate value of 0; otherwise, 
				/// false.</value>
				public bool IsEmpty
				{
					get { return (m_x == 0 && m_y == 0); }
				}

				/// <summary>
				/// Serves as a hash function for a particular type.
				/// </summary>
				/// <returns>A hash code for the current Point.</returns>
				public override int GetHashCode()
				{
					return base.GetHashCode();
				}

				/// <summary>
				/// Determines whether an object has the same coordinates as the point.
				/// </summary>
				/// <param name="obj">The object to be compared with the point.</param>
				/// <returns>True if the object has the same coordinates as the point, false otherwise.</returns>
				public override bool Equals(object obj)
				{
					if (!(obj is PointF))
						return false;

					PointF comp = (PointF)obj;
					return (comp.X == this.X) &&
						   (comp.Y == this.Y);
				}

				/// <summary>
				/// Determines whether two points have the same coordinates.
				/// </summary>
				/// <param name="p1">The first point.</param>
				/// <param name="p2">The second point.</param>
				/// <returns>True if both points have the same coordinates, false otherwise.</returns>
				public static bool operator ==(PointF p1, PointF p2)
				{
					return (p1.X == p2.X) && (p1.Y == p2.Y);
				}

				/// <summary>
				/// Determines if two points have different coordinates.
				/// </summary>
				/// <param name="p1">The first point.</param>
				/// <param name="p2">The second point.</param>
				/// <returns>True if both points have diferent coordinates, false otherwise.</returns>
				public static bool operator !=(PointF p1, PointF p2)
				{
					return !(p1 == p2);
				}
			}
		}

		private partial class InkBoxImage : IDisposable
		{
			#region create/destroy
			public InkBoxImage(BITMAPINFO info, bool inverted)
			{
				m_inverted = inverted;
				Init(info);
			}

			public InkBoxImage(Image image)
			{
				m_image = image;
				m_size = image.Size;
			}

			private void Init(BITMAPINFO info)
			{
				m_bmpInfo = info;
				m_hDC = NativeMethods.CreateCompatibleDC(IntPtr.Zero);
				m_pBits = (IntPtr)0;
				IntPtr pbmi = Marshal.AllocHGlobal(Marshal.SizeOf(info));
				Marshal.StructureToPtr(info, pbmi, false);
				m_hBitmap = NativeMethods.CreateDIBSection(m_hDC, pbmi, 0, ref m_pBits, IntPtr.Zero, 0);
				m_hOldObj = NativeMethods.SelectObject(m_hDC, m_hBitmap);
				Marshal.FreeHGlobal(pbmi);
				m_size = new Size(info.bmiHeader.biWidth, info.bmiHeader.biHeight);
				m_bitCount = info.bmiHeader.biBitCount;
				m_bufferSize = GetBufferSize();
				m_sizeImage = (int)Math.Min(info.bmiHeader.biSizeImage, (uint)m_bufferSize);
				SetPalette(info.bmiHeader.biBitCount, info.bmiColors);
			}

			private int GetBufferSize()
			{
				if (m_pBits == IntPtr.Zero || m_bitCount == 0)
				{
					return 0;
				}
				long size = (long)GetStride(Math.Abs(m_size.Width), m_bitCount) * Math.Abs(m_size.Height);
				return (int)Math.Max(0, Math.Min(size, int.MaxValue));
			}

			~InkBoxImage()
			{
				Dispose(false);
			}

			protected virtual void Dispose(bool disposing)
			{
				if (m_hDC != IntPtr.Zero)
				{
					NativeMethods.SelectObject(m_hDC, m_hOldObj);
					if (m_hBitmap != IntPtr.Zero)
					{
						NativeMethods.DeleteObject(m_hBitmap);
					}
					NativeMethods.DeleteDC(m_hDC);
				}
				m_image = null;
				m_hDC = IntPtr.Zero;
				m_hBitmap = IntPtr.Zero;
				m_hOldObj = IntPtr.Zero;
				m_pBits = IntPtr.Zero;
				m_bufferSize = 0;
				m_size = Size.Empty;
			}

			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
			#endregion

			#region Public properties & functions

			public Graphics CreateGraphics()
			{
				if (m_hDC != IntPtr.Zero)
				{
					return Graphics.FromHdc(m_hDC);
				}
				else if (m_image != null)
				{
					return Graphics.FromImage(m_image);
				}
				return null;
			}

			public void Draw(Graphics gr, int x, int y, int width, int height, Color transparentColor)
			{
				if (gr != null)
				{
					if (m_hDC != IntPtr.Zero)
					{
						IntPtr hDC = gr.GetHdc();
						uint color = ((uint)transparentColor.B << 16) | ((uint)transparentColor.G << 8) | transparentColor.R;
						Size size = Size;
						NativeMethods.TransparentImage(hDC, x, y, width, height, m_hDC, 0, 0, size.Width, size.Height, color);
						gr.ReleaseHdc(hDC);
					}
					else if (m_image != null)
					{
						ImageAttributes attrs = new ImageAttributes();
						attrs.SetColorKey(transparentColor, transparentColor);
						gr.DrawImage(m_image, new Rectangle(x, y, width, height), 0, 0, m_image.Width, m_image.Height, GraphicsUnit.Pixel, attrs);
					}
				}
			}

			public void Invert(Color backColor)
			{
				bool invert = ((backColor.R + backColor.G + backColor.B) / 3 < 128);
				if (invert == false)
				{
					for (int i = 0; i < m_sizeImage; i++)
					{
						byte b = Marshal.ReadByte(m_pBits, i);
						Marshal.WriteByte(m_pBits, i, ((byte)~b));
					}
				}
			}

			private void SetPalette(ushort bitCount, NativeMethods.RGBQUAD[] palette)
			{
				if (m_hDC != IntPtr.Zero)
				{
					NativeMethods.SetDIBColorTable(m_hDC, 0, (uint)(1 << bitCount), palette);
				}
			}

			public void SetPalette(Color backColor, Color foreColor)
			{
				if (m_bitCount == 1)
				{
					// 2 colors
					if (m_hDC != IntPtr.Zero)
					{
						NativeMethods.RGBQUAD[] palette = new NativeMethods.RGBQUAD[2];
						palette[0] = new NativeMethods.RGBQUAD(m_inverted ? foreColor : backColor);
						palette[1] = new NativeMethods.RGBQUAD(m_inverted ? backColor : foreColor);
						NativeMethods.SetDIBColorTable(m_hDC, 0, 2, palette);
					}
				}
			}

			public void SetBits(byte[] bits, int startIndex, int length)
			{
				if (m_pBits != IntPtr.Zero)
				{
					Marshal.Copy(bits, startIndex, m_pBits, Math.Min(length, m_bufferSize));
				}
			}

			public byte[] GetBits(int startIndex, int length)
			{
				byte[] arr = null;
				if (m_pBits != IntPtr.Zero)
				{
					arr = new byte[length];
					Marshal.Copy(m_pBits, arr, startIndex, length);
				}
				return arr;
			}

			public void RotateFlip(RotateAngle angle)
			{
				if (angle == RotateAngle.Angle0)
				{
					return;
				}
				if (m_image != null)
				{
					RotateFlipImage(angle);
					return;
				}
				Size size = m_size;

				int absWidth = Math.Abs(size.Width);
				int absHeight = Math.Abs(size.Height);

				int srcStride = GetStride(absWidth, m_bitCount);
				int width;
				switch (angle)
				{
					case RotateAngle.Angle90:
					case RotateAngle.Angle270:
						width = absHeight;
						break;
					default:
						width = absWidth;
						break;
				}
				int destStride = GetStride(width, m_bitCount);

				int height;
				switch (angle)
				{
					case RotateAngle.Angle90:
					case RotateAngle.Angle270:
						height = absWidth;
						break;
					default:
						height = absHeight;
						break;
				}

				// allocate destination bits
				int sizeOfDest = destStride * height;
				IntPtr srcBits = m_pBits;
				byte[] destBits = new byte[sizeOfDest];
				if (destBits == null)
				{
					return;
				}

				if (angle == RotateAngle.Angle180)
				{
					switch (m_bitCount)
					{
						case 1:
						case 2:
						case 4:
						case 8:
							RotateFlip1To8Bit(srcBits, destBits, absWidth, absHeight, srcStride, destStride, m_bitCount);
							break;
						case 16:
						case 24:
						case 32:
							RotateFlip16To32Bit(srcBits, destBits, absWidth, absHeight, srcStride, destStride, m_bitCount);
							break;
					}
				}
				else if (angle == RotateAngle.Angle90)
				{
					switch (m_bitCount)
					{
						case 1:
						case 2:
						case 4:
						case 8:
							RotateCW1To8Bit(srcBits, destBits, absWidth, absHeight, srcStride, destStride, m_bitCount);
							break;
						case 16:
						case 24:
						case 32:
							RotateCW16To32Bit(srcBits, destBits, absWidth, absHeight, srcStride, destStride, m_bitCount);
							break;
					}
				}
				else
				{
					switch (m_bitCount)
					{
						case 1:
						case 2:
						case 4:
						case 8:
							RotateCCW1To8Bit(srcBits, destBits, absWidth, absHeight, srcStride, destStride, m_bitCount);
							break;
						case 16:
						case 24:
						case 32:
							RotateCCW16To32Bit(srcBits, destBits, absWidth, absHeight, srcStride, destStride, m_bitCount);
							break;
					}
				}

				if (angle != RotateAngle.Angle180)
				{
					//write destination
					Dispose();
					BITMAPINFO destInfo = m_bmpInfo;
					destInfo.bmiHeader.biWidth = absHeight;
					destInfo.bmiHeader.biHeight = size.Height < 0 ? -absWidth : absWidth;
					destInfo.bmiHeader.biSizeImage = (uint)sizeOfDest;
					Init(destInfo);
				}

				SetBits(destBits, 0, sizeOfDest);
			}

			public void RotateFlipImage(RotateAngle angle)
			{
				if (angle == RotateAngle.Angle0)
				{
					return;
				}
				if (m_image == null)
				{
					return;
				}
				//create BMPimage
				Image image = m_image;

				Dispose();
				BITMAPINFO info = new BITMAPINFO();
				info.Init();
				info.bmiHeader.biBitCount = 24;
				info.bmiHeader.biWidth = image.Width;
				info.bmiHeader.biHeight = image.Height;
				info.bmiHeader.biSizeImage = (uint)(GetStride(image.Width, 24) * image.Height);
				Init(info);
				using (Graphics gr = CreateGraphics())
				{
					gr.DrawImage(image, 0, 0);
				}

				//rotate
				RotateFlip(angle);
			}

			public Size Size
			{
				get { return new Size(Math.Abs(m_size.Width), Math.Abs(m_size.Height)); }
			}

			public bool IsMonochrome
			{
				get { return m_bitCount == 1; }
			}

			public static int GetStride(int width, int bitCount)
			{
				int stride = width;
				switch (bitCount)
				{
					case 8:
						break;
					case 16:
						stride *= 2;
						break;
					case 24:
						stride *= 3;
						break;
					case 32:
						stride *= 4;
						break;
					default:
						{
							int dwordCount = 8 / bitCount;
							if (stride % dwordCount != 0)
							{
								stride = stride / dwordCount + 1;
							}
							else
							{
								stride /= dwordCount;
							}
							break;
						}
				}
				if (stride % 4 != 0)
				{
					stride += 4 - (stride % 4);
				}
				return stride;
			}
			#endregion

			#region Data members
			private Image m_image;
			private BITMAPINFO m_bmpInfo;
			private int m_bitCount;
			private int m_sizeImage;
			private int m_bufferSize;
			private bool m_inverted = false;
			private IntPtr m_hDC = IntPtr.Zero;
			private IntPtr m_hBitmap = IntPtr.Zero;
			private IntPtr m_pBits = IntPtr.Zero;
			private Size m_size = Size.Empty;
			private IntPtr m_hOldObj = IntPtr.Zero;
			#endregion
		}

		/// <summary>
		/// Specifies the supported bitmap formats for saving the ink box's contents.
		/// </summary>
		public enum BitmapType
		{
			/// <summary>
			/// Represents a monochrome bitmap.
			/// </summary>
			Bmp1,
			/// <summary>
			/// Represents a monochrome bitmap with inverted palette.
			/// </summary>
			Bmp1Inverted,
			/// <summary>
			/// Represents bitmap bits with a binary ink header, stored bottom-up.
			/// </summary>
			Binary,
			/// <summary>
			/// Represents bitmap bits with a binary ink header, stored top-down.
			/// </summary>
			BinaryStrict,
			/// <summary>
			/// Represents a vector graphics format.
			/// </summary>
			SVG
		}

		/// <summary>
		/// Represents a pixel based zoom percent scale
		/// </summary>
		public enum ZoomPercent
		{
			/// <summary>
			/// The image is zoomed 25%.
			/// </summary>
			Zoom25,
			/// <summary>
			/// The image is zoomed 50%.
			/// </summary>
			Zoom50,
			/// <summary>
			/// The image is zoomed 75%.
			/// </summary>
			Zoom75,
			/// <summary>
			/// The image will be zoomed by 100%.
			/// </summary>
			Zoom100,
			/// <summary>
			/// The image is zoomed 125%.
			/// </summary>
			Zoom125,
			/// <summary>
			/// The image is zoomed 150%.
			/// </summary>
			Zoom150,
			/// <summary>
			/// The image is zoomed 175%.
			/// </summary>
			Zoom175,
			/// <summary>
			/// The image is zoomed 200%.
			/// </summary>
			Zoom200
		}

		/// <summary>
		/// Represents a rotatation angle scale
		/// </summary>
		public enum RotateAngle
		{
			/// <summary>
			/// The image is rotated 0 degrees. No action is performed.
			/// </summary>
			Angle0 = 0,
			/// <summary>
			/// The image is rotated 90 degrees cw.
			/// </summary>
			Angle90 = 1,
			/// <summary>
			/// The image is rotated 180 degrees.
			/// </summary>
			Angle180 = 2,
			/// <summary>
			/// The image is rotated 90 degrees ccw.
			/// </summary>
			Angle270 = 3
		}

		#region Instance variables

		private static float m_defaultPenWidth = GraphicsEx.CurrentDpi.Width / 96;
		private bool m_mouseDown = false;
		private Point m_lastPositon = new Point(0, 0);
		private Color m_penColor = Color.Black;
		private float m_penWidth = 0.0f;
		private bool m_imageSizeCustom = false;
		private bool m_isEmpty = true;
		private Size m_imageSize;
		private bool m_autoRotate = false;
		private List<SVG.PointF> m_currentLine = new List<SVG.PointF>();
		private List<SVG.SVGPathInfo> m_segments = new List<SVG.SVGPathInfo>();
		private List<SVG.SVGPathInfo> m_redoSegments = new List<SVG.SVGPathInfo>();
		private ZoomPercent m_zoomLevel = ZoomPercent.Zoom100;
		private RotateAngle m_rotateLevel = RotateAngle.Angle0;

		private delegate SVG.PointF PointOpFunction(SVG.PointF p);

		private InkBoxImage m_loadedImage;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UIInkBox"/> class.
		/// </summary>
		public UIInkBox()
		{
			m_imageSize = DefaultSize;
		}

		#endregion

		internal override ElementInternalFlags DefaultFlags()
		{
			return base.DefaultFlags() | ElementInternalFlags.ClipContent;
		}

		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			if (ImageSizeCustom)
			{
				ImageSize = new Size((int)(m_imageSize.Width * factor.Width), (int)(m_imageSize.Height * factor.Height));
			}
			base.ScaleElement(factor, specified);
		}

		/// <summary>
		/// Gets the default size of the element.
		/// </summary>
		protected internal override Size DefaultSize
		{
			get { return new Size(200, 80); }
		}

		/// <summary>
		/// Gets or sets the image size in pixels.
		/// </summary>
		[XmlAttribute]
		public Size ImageSize
		{
			get
			{
				if (!m_imageSizeCustom)
				{
					return ContentSize;
				}
				return m_imageSize;
			}
			set
			{
				if (m_imageSize != value)
				{
					m_imageSize = value;
					OnImageSizeChanged();
				}
			}
		}

		/// <summary>
		/// Indicates whether the <see cref="ImageSize"/> property should be persisted.
		/// </summary>
		/// <returns>True if the image size is custom, false otherwise.</returns>
		protected virtual bool ShouldSerializeImageSize()
		{
			return ImageSizeCustom;
		}

		/// <summary>
		/// Resets the <see cref="ImageSize"/> property to the content size.
		/// </summary>
		public virtual void ResetImageSize()
		{
			if (ImageSizeCustom == true)
			{
				ImageSize = ContentSize;
			}
		}

		/// <summary>
		/// Gets or sets whether image size is custom.  In contrary to this property content rectangle size will be used.
		/// </summary>
		[XmlAttribute]
		public bool ImageSizeCustom
		{
			get { return m_imageSizeCustom; }
			set
			{
				if (m_imageSizeCustom != value)
				{
					m_imageSizeCustom = value;
					OnImageSizeChanged();
				}
			}
		}
		/// <summary>
		/// Gets or sets the color of the PEN.
		/// </summary>
		[XmlAttribute]
		public Color PenColor
		{
			get { return m_penColor; }
			set
			{
				if (m_penColor != value)
				{
					if (value.IsEmpty)
					{
						value = Color.Black;
					}
					m_segments?.ForEach((pi) => pi.Color = value);
					m_penColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the width of the PEN.
		/// </summary>
		[XmlAttribute]
		public float PenWidth
		{
			get { return m_penWidth; }
			set
			{
				if (m_penWidth != value)
				{
					m_penWidth = value;
					Refresh();
				}
			}
		}

		private float EffectivePenWidth
		{
			get
			{
				return (m_penWidth > 0) ? m_penWidth : m_defaultPenWidth;
			}
		}

		/// <summary>
		/// Get whether image is empty
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsEmpty
		{
			get { return (m_isEmpty && m_segments.Count == 0); }
		}

		/// <summary>
		/// Gets the image as raw (not packed) Bitmap
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Bitmap Image
		{
			get
			{
				Bitmap bmp;
				Graphics gr;
				Size outputSize = ImageSize;
				bmp = new Bitmap(outputSize.Width, ImageSize.Height);
				gr = Graphics.FromImage(bmp);
				try
				{
					Draw(gr, true, Point.Empty);
				}
				finally
				{
					if (gr != null)
						gr.Dispose();
				}
				return bmp;
			}
		}

		/// <summary>
		/// Gets the zoom level in pixels for zooming operations.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ZoomPercent ZoomLevel
		{
			get { return m_zoomLevel; }
		}

		/// <summary>
		/// Gets the rotation angle in degrees for rotation operations.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RotateAngle RotateLevel
		{
			get { return m_rotateLevel; }
		}

		/// <summary>
		/// Gets/Sets whether to rotate the image if the aspect ratio of the image does not match the aspect ratio of the InkBox element. 
		/// </summary>
		/// <remarks>
		/// For example if the image size is vertical but the InkBox size is horizontal this function will rotate the image on first InkBox resize call.  
		/// WARNING: If you allow user to resize the InkBox and save the image after the resize, the image will be rotated and will not be the same as he drew it!
		/// </remarks>
		[XmlAttribute]
		public bool AutoRotate
		{
			get { return m_autoRotate; }
			set { m_autoRotate = value; }
		}

		/// <summary>
		/// Gets the segments that make up the document.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<SVG.SVGPathInfo> Segments
		{
			get { return m_segments; }
		}

		/// <summary>
		/// Gets the rectangle in which user can draw regardless of InkBox size.
		/// </summary>
		public override Rectangle ContentRectangle
		{
			get
			{
				Rectangle rect = base.ContentRectangle;
				if (ImageSizeCustom)
				{
					if (VerticalScroller != null && (TouchScrollDirection & ScrollDirection.Vertical) != 0)
					{
						rect.Width -= VerticalScroller.Width;
					}
					if (HorizontalScroller != null && (TouchScrollDirection & ScrollDirection.Horizontal) != 0)
					{
						rect.Height -= HorizontalScroller.Height;
					}
				}
				return rect;
			}
		}

		private void Clear(bool refresh)
		{
			if (m_loadedImage != null)
			{
				m_loadedImage.Dispose();
			}
			m_loadedImage = null;
			m_isEmpty = true;
			m_segments.Clear();
			m_redoSegments.Clear();

			if (refresh)
			{
				Refresh();
			}
		}

		private void Draw(Graphics gr, bool drawBackground, Point offset)
		{
			Rectangle contentRect = ContentRectangle;

			// Image size
			Size outputSize = ImageSize;
			if (outputSize.Width < contentRect.Width)
				outputSize.Width = contentRect.Width;
			if (outputSize.Height < contentRect.Height)
				outputSize.Height = contentRect.Height;

			// Background
			if (drawBackground)
			{
				gr.Clear(BackColor);
			}

			// Draw stored image
			if (m_loadedImage != null)
			{
				//draw zoom
				float zoomFactor = (((int)m_zoomLevel + 1) * 0.25f);
				int w = (int)(m_loadedImage.Size.Width * zoomFactor);
				int h = (int)(m_loadedImage.Size.Height * zoomFactor);
				m_loadedImage.SetPalette(BackColor, PenColor);
				m_loadedImage.Draw(gr, offset.X, offset.Y, w, h, BackColor);
			}

			// Draw bitmap contents
			DrawLines(gr, null, offset);
		}

		private void DrawLine(Point p1, Point p2)
		{
			using (UIGraphics device = CreateGraphicsEx())
			{
				Point contentLocation = ContentLocation;
				if (ImageSizeCustom)
				{
					var ss = ScrollPosition;
					contentLocation.Offset(-ss.X, -ScrollPosition.Y);
				}
				Point start = new Point(p1.X + contentLocation.X, p1.Y + contentLocation.Y);
				Point end = new Point(p2.X + contentLocation.X, p2.Y + contentLocation.Y);
				DrawLine(device.Graphics, start.X, start.Y, end.X, end.Y);
			}
		}

		private void DrawLine(Graphics gr, int x1, int y1, int x2, int y2)
		{
			using (Pen pen = CreatePen(null, EffectivePenWidth))
			{
				Rectangle rectContent = NativeMethods.UnderCE ? ElementToContainer(ContentRectangle) : ContentRectangle;
				using (Region r = new Region(rectContent))
				{
					gr.Clip = r;
					gr.DrawLine(pen, x1, y1, x2, y2);
					gr.ResetClip();
				}
			}
		}

		private void DrawLines(Graphics dest, Color? forceColor, Point offset)
		{
			using (Pen pen = CreatePen(forceColor, EffectivePenWidth))
			{
				for (int i = 0; i < m_segments.Count; i++)
				{
					IList<SVG.PointF> pointsArray = m_segments[i].PathData;
					if (pointsArray.Count > 0)
					{
						if (!forceColor.HasValue)
						{
							pen.Color = m_segments[i].Color;
						}
						pen.Width = m_segments[i].Width;

						Point[] points = new Point[pointsArray.Count];
						for (int j = 0; j < points.Length; j++)
						{
							points[j] = new Point((int)pointsArray[j].X + offset.X, (int)pointsArray[j].Y + offset.Y);
						}
						dest.DrawLines(pen, points);
					}
				}
			}
		}

		private Pen CreatePen(Color? forceColor, float width)
		{
			Pen pen = new Pen(forceColor ?? PenColor, width);
			try
			{
				return pen;
			}
			catch
			{
				pen?.Dispose();
				throw;
			}
		}

		private void ApplyPointOperation(PointOpFunction pointOp)
		{
			for (int index = 0; index < m_segments.Count; ++index)
			{
				for (int i = 0; i < m_segments[index].PathData.Count; ++i)
				{
					m_segments[index].PathData[i] = pointOp(m_segments[index].PathData[i]);
				}
			}
		}

		private void Zoom(ZoomPercent zoom, bool refresh)
		{
			float curZoom = ((int)m_zoomLevel + 1) * 0.25f;
			float newZoom = ((int)zoom + 1) * 0.25f;
			m_zoomLevel = zoom;

			float ratio = newZoom / curZoom;
			ScaleStrokes(ratio);
			ImageSize = new Size((int)(m_imageSize.Width * ratio), (int)(m_imageSize.Height * ratio));
			if (refresh)
			{
				Refresh();
			}
		}

		private void RotateCW(int height)
		{
			int i = (int)m_rotateLevel + 1;
			if (i < 0)
			{
				i = 3 - (Math.Abs(i + 1) % 4);
			}
			m_rotateLevel = (RotateAngle)(i % 4);
			ApplyPointOperation((p) => new SVG.PointF(height - p.Y, p.X));
		}

		private void RotateCCW(int width)
		{
			int i = (int)m_rotateLevel - 1;
			if (i < 0)
			{
				i = 3 - (Math.Abs(i + 1) % 4);
			}
			m_rotateLevel = (RotateAngle)(i % 4);
			ApplyPointOperation((p) => new SVG.PointF(p.Y, width - p.X));
		}

		private void HandleAutoResizeAndScale()
		{
			SizeF newSize = new SizeF(m_imageSize.Width, m_imageSize.Height);
			if (AutoRotate == true)
			{
				//auto resize
				Size controlSize = ContentSize;
				bool potratIMG = m_imageSize.Width < m_imageSize.Height;
				bool potratIMGWND = controlSize.Width < controlSize.Height;
				if (potratIMG ^ potratIMGWND)
				{
					newSize.Width = m_imageSize.Height;
					newSize.Height = m_imageSize.Width;
				}

				//image rotation
				if (potratIMG == true && potratIMGWND == false)
				{
					RotateCCW(m_imageSize.Width);
					if (m_loadedImage != null)
					{
						m_loadedImage.RotateFlip(RotateAngle.Angle270);
					}
				}
				else
				{
					if (potratIMG == false && potratIMGWND == true)
					{
						RotateCW(ImageSizeCustom ? (int)(newSize.Width) : (int)(controlSize.Width));
						if (m_loadedImage != null)
						{
							m_loadedImage.RotateFlip(RotateAngle.Angle90);
						}
					}
				}
				m_imageSize.Width = ImageSizeCustom ? (int)(newSize.Width) : controlSize.Width;
				m_imageSize.Height = ImageSizeCustom ? (int)(newSize.Height) : controlSize.Height;
			}
		}

		private void UpdateDocumentSize()
		{
			TouchScrollDirection = ScrollDirection.None;
			if (ImageSizeCustom)
			{
				ScrollDirection scrollDirection = ScrollDirection.None;
				Size controlSize = ContentSize;
				Size imageSize = ImageSize;
				if (imageSize.Width > controlSize.Width)
				{
					scrollDirection |= ScrollDirection.Horizontal;
				}
				if (imageSize.Height > controlSize.Height)
				{
					scrollDirection |= ScrollDirection.Vertical;
				}
				TouchScrollDirection = scrollDirection;
				DisableScrollDC = TouchScrollDirection != ScrollDirection.None && !string.IsNullOrEmpty(Text);
			}
			SetDocument(ImageSize);
		}

		private void SetContentSize(Size size)
		{
			AddBorderAndPadding(ref size);
			Size = size;
		}

		#region Public methods

		/// <summary>
		/// Clears the ink box to practically empty state.
		/// </summary>
		public void Clear()
		{
			Clear(true);
			OnContentsChanged(new UIInkBoxContentsChangedEventArgs(UIInkBoxContentsChangedType.ByClear));
		}

		/// <summary>
		/// Determines whether can undo last drawing action.
		/// </summary>
		/// <returns>True if the drawing can be undone, false otherwise</returns>
		public bool CanUndo()
		{
			return m_segments.Count > 0;
		}

		/// <summary>
		/// Determines whether can redo last undone drawing action.
		/// </summary>
		/// <returns>True if the drawing can be redone, false otherwise</returns>
		public bool CanRedo()
		{
			return m_redoSegments.Count > 0;
		}

		/// <summary>
		/// Undos last drawing action.
		/// </summary>
		public void Undo()
		{
			if (!CanUndo())
			{
				return;
			}
			SVG.SVGPathInfo lastStroke = m_segments[m_segments.Count - 1];
			m_redoSegments.Add(lastStroke);
			m_segments.RemoveAt(m_segments.Count - 1);

			Refresh();
			OnContentsChanged(new UIInkBoxContentsChangedEventArgs(UIInkBoxContentsChangedType.ByUndo));
		}

		/// <summary>
		/// Redos last undone drawing  action.
		/// </summary>
		public void Redo()
		{
			if (!CanRedo())
			{
				return;
			}

			SVG.SVGPathInfo lastStroke = m_redoSegments[m_redoSegments.Count - 1];
			m_segments.Add(lastStroke);
			m_redoSegments.RemoveAt(m_redoSegments.Count - 1);

			Refresh();
			OnContentsChanged(new UIInkBoxContentsChangedEventArgs(UIInkBoxContentsChangedType.ByRedo));
		}

		/// <summary>
		/// Zooms ink box to specified percent level.
		/// </summary>
		/// <param name="zoom">Zoom level to zoom to.</param>
		public void Zoom(ZoomPercent zoom)
		{
			Zoom(zoom, true);
		}

		/// <summary>
		/// Rotates contents to specified rotation angle relative to the original image.
		/// </summary>
		/// <param name="angle">Specifies the angle relative to the current orientation.</param>
		public void Rotate(RotateAngle angle)
		{
			int toRotate = (int)angle - (int)m_rotateLevel;
			while (m_rotateLevel != angle)
			{
				int i = (int)m_rotateLevel;
				if (i < 0)
				{
					i = 3 - Math.Abs(i + 1) % 4;
				}
				int height = (i % 2 == 1) ? m_imageSize.Width : m_imageSize.Height;
				RotateCCW(height);
			}
			if (m_loadedImage != null)
			{
				if (toRotate < 0)
				{
					toRotate = 3 - (Math.Abs(toRotate + 1) % 4);
				}
				m_loadedImage.RotateFlip((RotateAngle)toRotate);
			}
			m_rotateLevel = angle;
			Refresh();
		}

		/// <summary>
		/// Scales the strokes of the current document.
		/// </summary>
		/// <param name="factor">Represents the scaling factor.</param>
		public void ScaleStrokes(float factor)
		{
			ApplyPointOperation((p) => new SVG.PointF(p.X * factor, p.Y * factor));
			m_segments.ForEach((pi) => pi.Width *= factor);
		}

		/// <summary>
		/// Rotates contents clockwise 90 degrees.
		/// </summary>
		public void RotateCW()
		{
			int i = (int)m_rotateLevel;
			if (i < 0)
			{
				i = 3 - (Math.Abs(i + 1) % 4);
			}
			int height = (i % 2 == 1) ? m_imageSize.Height : m_imageSize.Width;
			RotateCW(height);
			if (m_loadedImage != null)
			{
				m_loadedImage.RotateFlip(RotateAngle.Angle90);
			}
			Refresh();
		}

		/// <summary>
		/// Rotates contents counter-clockwise 90 degrees.
		/// </summary>
		public void RotateCCW()
		{
			int i = (int)m_rotateLevel;
			if (i < 0)
			{
				i = 3 - (Math.Abs(i + 1) % 4);
			}
			int width = (i % 2 == 1) ? m_imageSize.Width : m_imageSize.Height;
			RotateCCW(width);
			if (m_loadedImage != null)
			{
				m_loadedImage.RotateFlip(RotateAngle.Angle270);
			}
			Refresh();
		}
		#endregion

		#region Event handlers

		/// <summary>
		/// Called for repaint.  Draws ink box Image and contents.
		/// </summary>
		/// <param name="e">event arguments containing paint information</param>
		/// <param name="rect">client rectangle</param>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			DrawString(e.Graphics, Text, rect);
			Point offset = rect.Location;
			if (ImageSizeCustom)
			{
				if (VerticalScroller != null && (TouchScrollDirection & ScrollDirection.Vertical) != 0)
				{
					offset.Y -= ScrollPosition.Y;
				}
				if (HorizontalScroller != null && (TouchScrollDirection & ScrollDirection.Horizontal) != 0)
				{
					offset.X -= ScrollPosition.X;
				}
			}
			Draw(e.Graphics, false, offset);
			base.OnPaint(e, rect);
		}

		/// <summary>
		/// Handles mouse down event.  Used for drawing.
		/// </summary>
		/// <param name="e">Mouse event data.</param>
		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (!Focused && !Focus())
			{
				return;
			}
			if (e.Button == MouseButtons.Left)
			{
				if (ContentRectangle.Contains(e.Location))
				{
					e.TouchCapture = true;
					m_mouseDown = true;
					m_lastPositon.X = e.ContentLocation.X;
					m_lastPositon.Y = e.ContentLocation.Y;
					int x = e.ContentLocation.X;
					int y = e.ContentLocation.Y;
					m_currentLine.Clear();
					m_currentLine.Add(new SVG.PointF(x, y));
				}
			}
		}

		/// <summary>
		/// Handles mouse move event.  Used for drawing.
		/// </summary>
		/// <param name="e">Mouse event data.</param>
		protected internal override void OnMouseMove(UIMouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!Focused)
			{
				return;
			}
			if (m_mouseDown && e.Button == MouseButtons.Left)
			{
				int x, y;
				x = e.ContentLocation.X;
				y = e.ContentLocation.Y;
				DrawLine(m_lastPositon, new Point(x, y));
				m_lastPositon.X = x;
				m_lastPositon.Y = y;
				m_currentLine.Add(new SVG.PointF(x, y));
			}
		}

		/// <summary>
		/// Handles mouse up event.  Used for drawing.
		/// </summary>
		/// <param name="e">Mouse event data.</param>
		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (Focused && m_mouseDown && e.Button == MouseButtons.Left)
			{
				int x = e.ContentLocation.X;
				int y = e.ContentLocation.Y;
				if (m_lastPositon.X != x || m_lastPositon.Y != y)
				{
					DrawLine(m_lastPositon, new Point(x, y));
					m_currentLine.Add(new SVG.PointF(x, y));
				}
				if (m_currentLine != null && m_currentLine.Count > 1)
				{
					SVG.SVGPathInfo newStroke = new SVG.SVGPathInfo();
					newStroke.Width = EffectivePenWidth;
					newStroke.Color = PenColor;
					newStroke.PathData = new List<SVG.PointF>(m_currentLine);
					m_segments.Add(newStroke);
					m_redoSegments.Clear();
					OnContentsChanged(new UIInkBoxContentsChangedEventArgs(UIInkBoxContentsChangedType.ByMouse));
					Invalidate();
				}
			}
			m_mouseDown = false;
		}

		/// <summary>
		/// Called after layout is updated. Performs the actual layout if needed.
		/// </summary>
		protected internal override void OnLayoutUpdated()
		{
			// to properly position the scroll positions, we need the document size to be set correctly
			// let's do that
			UpdateDocumentSize();
			base.OnLayoutUpdated();
		}

		/// <summary>
		/// Handles resizing of the element.
		/// </summary>
		/// <param name="newCtrlSize">The new size of the element.</param>
		protected override void OnResize(Size newCtrlSize)
		{
			HandleAutoResizeAndScale();
			if (!ImageSizeCustom)
			{
				m_imageSize = ContentSize;
			}
			UpdateDocumentSize();
			base.OnResize(newCtrlSize);
		}

		/// <summary>
		/// Returns an area on which the gesture is detected. Override it to customize behavior.
		/// </summary>
		/// <param name="gesture">The gesture direction.</param>
		/// <returns>The area in which the gesture is detected.</returns>
		public override Rectangle TouchGestureArea(GestureDirection gesture)
		{
			return base.ContentRectangle;
		}
		#endregion

		#region Events

		/// <summary>
		/// Occurs when contents of the element changes.
		/// </summary>
		public event UIInkBoxContentsChangedEventHandler ContentsChanged;

		/// <summary>
		/// Raises the <see cref="ContentsChanged"/> event.
		/// </summary>
		/// <param name="e">Event data for the event.</param>
		protected virtual void OnContentsChanged(UIInkBoxContentsChangedEventArgs e)
		{
			if (ContentsChanged != null)
			{
				ContentsChanged(this, e);
			}
		}
		#endregion

		#region Properties/Events

		private void OnImageSizeChanged()
		{
			UpdateDocumentSize();
			Invalidate();
		}
		#endregion

		#region Ink specific methods

		#region Save
		/// <summary>
		/// Saves the content to the specified file in the specified format without border.
		/// </summary>
		public void Save(string filename, BitmapType type)
		{
			using (FileStream stream = new FileStream(filename, FileMode.Create))
			{
				Save(stream, type, false);
			}
		}

		/// <summary>
		/// Saves the content to the specified file in the specified format with or without border.
		/// </summary>
		public void Save(string filename, BitmapType type, bool withBorder)
		{
			using (FileStream stream = new FileStream(filename, FileMode.Create))
			{
				Save(stream, type, withBorder);
			}
		}

		/// <summary>
		/// Saves the content to the specified stream in the specified format without border.
		/// </summary>
		public void Save(Stream stream, BitmapType type)
		{
			Save(stream, type, false);
		}

		/// <summary>
		/// Saves the content to the specified stream as a filled rectangle with the control background color and some border or without it.
		/// </summary>
		public void Save(Stream stream, BitmapType type, bool withBorder)
		{
			switch (type)
			{
				case BitmapType.SVG:
					SaveSVG(stream, withBorder);
					break;
				default:
					SaveBmp(stream, withBorder, type);
					break;
			}

		}

		/// <summary>
		/// Saves the content to the specified file in the specified image format with or without border.
		/// </summary>
		public void Save(string filename, ImageFormat imageFormat, bool withBorder)
		{
			using (FileStream stream = new FileStream(filename, FileMode.Create))
			{
				Save(stream, imageFormat, withBorder);
			}
		}

		/// <summary>
		/// Saves the content to the specified stream as a filled rectangle with the control background color and some border or without it.
		/// </summary>
		public void Save(Stream stream, ImageFormat imageFormat, bool withBorder)
		{
			using (Image image = Image)
			{
				if (withBorder)
				{
					using (Graphics gr = Graphics.FromImage(image))
					{
						using (Pen pen = CreatePen(PenColor, EffectivePenWidth))
						{
							int ofs = 0;
							// draw border and stroke
							if (Environment.OSVersion.Platform == PlatformID.WinCE)
							{
								ofs = (EffectivePenWidth % 2 == 0) ? 1 : 0;
							}
							gr.DrawLine(pen, 0, ofs, image.Width - 1, 0);
							gr.DrawLine(pen, image.Width - 1, ofs, image.Width - 1, image.Height - 1);
							gr.DrawLine(pen, image.Width - 1, image.Height - 1, 0, image.Height - 1);
							gr.DrawLine(pen, ofs, image.Height - 1, 0, 0);
						}
					}
				}
				image.Save(stream, imageFormat);
			}
		}

		private void SaveSVG(Stream stream, bool withBorder)
		{
			Size outputSize = ImageSize;
			SVG.PointF size = new SVG.PointF(outputSize.Width, ImageSize.Height);
			if (withBorder)
			{
				List<SVG.PointF> border = new List<SVG.PointF>(5);
				border.Add(new SVG.PointF(0, 0));
				border.Add(new SVG.PointF(size.X, 0));
				border.Add(new SVG.PointF(size.X, size.Y));
				border.Add(new SVG.PointF(0, size.Y));
				border.Add(new SVG.PointF(0, 0));

				SVG.SVGPathInfo borderStroke = new SVG.SVGPathInfo();
				borderStroke.Width = EffectivePenWidth;
				borderStroke.Color = PenColor;
				borderStroke.PathData = new List<SVG.PointF>(border);

				m_segments.Add(borderStroke);
			}

			SVG.Parser.Save(stream, m_segments, size);

			if (withBorder && m_segments.Count > 0)
			{
				m_segments.RemoveAt(m_segments.Count - 1);
			}
		}

		private void SaveBmp(Stream stream, bool withBorder, BitmapType type)
		{
			byte[] imageBytes = null;
			bool isInverted = type == BitmapType.Bmp1Inverted;
			BinaryWriter writer = new BinaryWriter(stream);
			Size outputSize = ImageSize;
			int lineBytesSize = outputSize.Width;
			if (outputSize.Width % 8 == 0)
			{
				lineBytesSize = outputSize.Width / 8;
			}
			else
			{
				lineBytesSize = (outputSize.Width / 8) + 1;
			}
			if (lineBytesSize % 4 != 0)
			{
				lineBytesSize += 4 - (lineBytesSize % 4);
			}

			BMPHEADER bmpHeader = new BMPHEADER();
			bmpHeader.Init();
			bmpHeader.header.bfSize = bmpHeader.header.bfOffBits + (uint)(lineBytesSize * (outputSize.Height));
			bmpHeader.info.bmiHeader.biWidth = outputSize.Width;
			bmpHeader.info.bmiHeader.biHeight = (type == BitmapType.BinaryStrict) ? -outputSize.Height : (outputSize.Height);
			bmpHeader.info.bmiHeader.biSizeImage = (uint)(lineBytesSize * (outputSize.Height));
			bmpHeader.info.bmiColors[0] = new NativeMethods.RGBQUAD(Color.Black);
			bmpHeader.info.bmiColors[1] = new NativeMethods.RGBQUAD(Color.White);

			using (InkBoxImage image = new InkBoxImage(bmpHeader.info, isInverted))
			{
				Color backGround = isInverted ? Color.White : Color.Black;
				Color foreground = isInverted ? Color.Black : Color.White;
				using (Graphics gr = image.CreateGraphics())
				{
					gr.Clear(backGround);

					if (m_loadedImage != null)
					{
						//draw zoomed
						float zoomFactor = (((int)m_zoomLevel + 1) * 0.25f);
						int w = (int)(m_loadedImage.Size.Width * zoomFactor);
						int h = (int)(m_loadedImage.Size.Height * zoomFactor);
						m_loadedImage.SetPalette(backGround, foreground);
						m_loadedImage.Draw(gr, 0, 0, w, h, backGround);
						if (!m_loadedImage.IsMonochrome)
						{
							image.Invert(BackColor);
						}
					}

					// Draw strokes
					DrawLines(gr, foreground, Point.Empty);

					if (withBorder)
					{
						using (Pen pen = CreatePen(foreground, EffectivePenWidth))
						{
							int ofs = 0;
							// draw border and stroke
							if (Environment.OSVersion.Platform == PlatformID.WinCE)
							{
								ofs = (EffectivePenWidth % 2 == 0) ? 1 : 0;
							}

							gr.DrawLine(pen, 0, ofs, outputSize.Width - 1, 0);
							gr.DrawLine(pen, outputSize.Width - 1, ofs, outputSize.Width - 1, outputSize.Height - 1);
							gr.DrawLine(pen, outputSize.Width - 1, outputSize.Height - 1, 0, outputSize.Height - 1);
							gr.DrawLine(pen, ofs, outputSize.Height - 1, 0, 0);
						}
					}
				}
				imageBytes = image.GetBits(0, (int)(bmpHeader.info.bmiHeader.biSizeImage));
			}

			// fill write palettes
			bmpHeader.info.bmiColors[0] = isInverted ? new NativeMethods.RGBQUAD(PenColor) : new NativeMethods.RGBQUAD(BackColor);
			bmpHeader.info.bmiColors[1] = isInverted ? new NativeMethods.RGBQUAD(BackColor) : new NativeMethods.RGBQUAD(PenColor);

			// write data to output stream
			switch (type)
			{
				case BitmapType.Binary:
				case BitmapType.BinaryStrict:
					// write specific header
					BINARYHEADER uiHeader = new BINARYHEADER();
					uiHeader.Init();
					uiHeader.iWidth = outputSize.Width;
					uiHeader.iHeight = outputSize.Height;
					uiHeader.cBackground = new NativeMethods.RGBQUAD(BackColor);
					uiHeader.cForeground = new NativeMethods.RGBQUAD(PenColor);
					uiHeader.Write(writer);
					break;
				default:
					bmpHeader.Write(writer);
					break;
			}

			// and the image itself
			if (imageBytes != null)
			{
				writer.Write(imageBytes);
			}
			writer.Flush();
		}

		#endregion
		#region Load

		/// <summary>
		/// Loads the content from an Image.
		/// </summary>
		/// <param name="newImage">The image to load.</param>
		/// <param name="setSize">Whether to resize the element or image to the loaded image size.</param>
		public void Load(Image newImage, bool setSize)
		{
			Clear(false);
			Zoom(ZoomPercent.Zoom100, false);
			LoadImage(newImage, setSize);
			Refresh();
		}

		/// <summary>
		/// Loads the content from the specified file. Removes the current contents.
		/// </summary>
		public void Load(string filename, BitmapType type, bool setSize)
		{
			using (FileStream stream = new FileStream(filename, FileMode.Open))
			{
				Load(stream, type, setSize);
			}
		}

		/// <summary>
		/// Loads the content from the specified stream.  Removes the current contents.
		/// </summary>
		public void Load(Stream stream, BitmapType type)
		{
			Load(stream, type, false);
		}

		/// <summary>
		/// Loads the content from the specified stream.  Removes the current contents.
		/// </summary>
		/// <param name="stream">The stream to load from.</param>
		/// <param name="type">The format of the stored content.</param>
		/// <param name="setSize">Whether to resize the element or image to the loaded content size.</param>
		public void Load(Stream stream, BitmapType type, bool setSize)
		{
			Clear(false);
			Zoom(ZoomPercent.Zoom100, false);
			switch (type)
			{
				case BitmapType.SVG:
					LoadSVG(stream, setSize);
					break;

				default:
					LoadBmp(stream, setSize, type);
					break;
			}
			Refresh();
		}

		private void LoadSVG(Stream stream, bool setSize)
		{
			SVG.PointF? size = SVG.Parser.Load(stream, m_segments);
			if (setSize && size.HasValue)
			{
				Size loadedSize = new Size((int)size.Value.X, (int)size.Value.Y);
				if (!ImageSizeCustom)
				{
					SetContentSize(loadedSize);
				}
				else
				{
					ImageSize = loadedSize;
				}
			}
		}

		private void LoadBmp(Stream stream, bool setSize, BitmapType type)
		{
			BinaryReader reader = new BinaryReader(stream);
			bool isInverted = type == BitmapType.Bmp1Inverted;
			Color backColor = BackColor;
			Color foreColor = PenColor;
			BMPHEADER bmpHeader = new BMPHEADER();
			bmpHeader.Init();
			byte[] bits = null;
			int width = 0, height = 0;

			switch (type)
			{
				case BitmapType.Bmp1:
				case BitmapType.Bmp1Inverted:
					//initialize the image:
					bmpHeader.Read(reader);
					width = bmpHeader.info.bmiHeader.biWidth;
					height = Math.Abs(bmpHeader.info.bmiHeader.biHeight);
					if (bmpHeader.info.bmiHeader.biSizeImage == 0)
					{
						bmpHeader.info.bmiHeader.biSizeImage = (uint)(InkBoxImage.GetStride(width, bmpHeader.info.bmiHeader.biBitCount) * height);
					}

					//read the image:
					bits = reader.ReadBytes((int)bmpHeader.info.bmiHeader.biSizeImage);

					//set colors
					if (bmpHeader.info.bmiHeader.biClrUsed >= 2)
					{
						backColor =
							isInverted ?
							bmpHeader.info.bmiColors[1].ToColor() :
							bmpHeader.info.bmiColors[0].ToColor();
						foreColor =
							isInverted ?
							bmpHeader.info.bmiColors[0].ToColor() :
							bmpHeader.info.bmiColors[1].ToColor();
					}
					break;
				case BitmapType.Binary:
				case BitmapType.BinaryStrict:
					BINARYHEADER uiHeader = new BINARYHEADER();
					uiHeader.Init();
					uiHeader.Read(reader);
					int lineBytesSize = uiHeader.iWidth;
					width = uiHeader.iWidth;
					height = uiHeader.iHeight;
					//recreate the header and read the image:
					if (lineBytesSize % 8 == 0)
					{
						lineBytesSize /= 8;
					}
					else
					{
						lineBytesSize = (lineBytesSize / 8) + 1;
					}
					if (lineBytesSize % 4 != 0)
					{
						lineBytesSize += 4 - (lineBytesSize % 4);
					}
					bmpHeader.header.bfSize = bmpHeader.header.bfOffBits + (uint)(lineBytesSize * (height));
					bmpHeader.info.bmiHeader.biWidth = width;
					bmpHeader.info.bmiHeader.biHeight = (type == BitmapType.Binary) ? height : -height;
					bmpHeader.info.bmiHeader.biSizeImage = (uint)(lineBytesSize * (height));
					bmpHeader.info.bmiColors[0] = new NativeMethods.RGBQUAD(Color.Black);
					bmpHeader.info.bmiColors[1] = new NativeMethods.RGBQUAD(Color.White);
					bits = reader.ReadBytes((int)(reader.BaseStream.Length - reader.BaseStream.Position));
					foreColor = uiHeader.cForeground.ToColor();
					backColor = uiHeader.cBackground.ToColor();
					break;
			}

			m_loadedImage = new InkBoxImage(bmpHeader.info, isInverted);

			if (m_loadedImage != null)
			{
				m_loadedImage.SetBits(bits, 0, (int)(bmpHeader.info.bmiHeader.biSizeImage));
				m_isEmpty = false;
			}
			Size size = new Size(width, height);
			if (setSize)
			{
				if (!ImageSizeCustom)
				{
					SetContentSize(size);
				}
				else
				{
					ImageSize = size;
				}
			}
			BackColor = backColor;
			PenColor = foreColor;
		}

		private void LoadImage(Image image, bool setSize)
		{
			m_loadedImage = new InkBoxImage(image);
			if (m_loadedImage != null)
			{
				m_isEmpty = false;
				Size size = m_loadedImage.Size;
				if (setSize)
				{
					if (!ImageSizeCustom)
					{
						SetContentSize(size);
					}
					else
					{
						ImageSize = size;
					}
				}
			}
		}
		#endregion

		#endregion //Ink specific methods

		#region Style
		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			p.m_brush.BackColor = System.Drawing.Color.White;
			UIAppearance.SetForeColor(ref p.Disabled, style.DefaultColors.DisabledText);
			m_textAlignment = Alignment.TopLeft;
		}

		#endregion
	}
}
