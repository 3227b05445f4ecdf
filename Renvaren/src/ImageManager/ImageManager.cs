/*
 * Maps image names to bitmaps taken from a compiled .resources stream, embedded manifest resources
 * or files under a content folder; where several variants share a name, it keeps the one whose DPI
 * is closest to the screen's. The constructors run Init, which fills the name-to-mapping table
 * from the chosen source. GetImage then serves bitmaps from a cache and falls back to LoadImage,
 * which opens the mapped source and scales the bitmap by the ratio of screen DPI to variant DPI.
 * The table can also be written to XML and read back; images given inline as base64 are saved as
 * files and mapped as content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Resources;
using System.Reflection;
using System.Collections;
using Renvaren.Drawing;
using Renvaren.Drawing.Imaging;
using MathEx = System.Math;
using StringEx = System.String;
using EnvironmentEx = System.Environment;
using System.Drawing;

namespace Renvaren.ImageManager
{
	public class ImageManager : IDisposable, IXmlSerializable
	{
		#region Fields (7) 
		/// <summary>
		/// Selects which source kind Init scans and how LoadImage reads a Default mapping.
		/// </summary>
		ImageManagerType m_imageManagerType;
		/// <summary>
		/// Content folder; Init makes it absolute against the assembly's folder when it is empty or
		/// relative.
		/// </summary>
		string m_imageManagerPath;
		string m_imageManagerSource; // resource type name or XML file name
		/// <summary>
		/// When null, Init creates the dictionaries but adds no mappings.
		/// </summary>
		Assembly m_imageManagerAssembly;
		/// <summary>
		/// Opened only for ResX; LoadImage rescans it on every load, and Dispose closes it.
		/// </summary>
		ResourceReader m_resourceReader;
		/// <summary>
		/// Name to chosen variant, filled by Init, AddImageFileMapping and ReadXml.
		/// </summary>
		Dictionary<string, ImageManagerMapping> m_imageMappings;
		/// <summary>
		/// Loaded bitmaps by name; Collect empties it, and LoadImage refills it.
		/// </summary>
		Dictionary<string, Bitmap> m_images;
		#endregion Fields 
		 
		#region Constructors (6) 

		/// <summary>
		/// Init is not run here, so both dictionaries stay null and ReadXml returns at once.
		/// </summary>
		public ImageManager()
		{
			m_imageManagerType = ImageManagerType.Content;
		}
		public ImageManager( Type resourceType ) : this( resourceType, ImageManagerType.ResX ) {}
        public ImageManager(Type resourceType, ImageManagerType type, string contentPath )
		{
			if( resourceType == null )
				throw new ArgumentNullException( "resourceType" );

			m_imageManagerType = type;
			// The full type name serves as the resource base name, and for Content as the default
			// folder name.
			m_imageManagerSource = resourceType.FullName;
			m_imageManagerAssembly = resourceType.Assembly;
            m_imageManagerPath = contentPath;
			Init();
		}

		public ImageManager( Type resourceType, ImageManagerType type ) : this( resourceType, type, null ) {}

		public ImageManager( string baseName, Assembly assembly ) : this( baseName, assembly, ImageManagerType.ResX ) {}
        public ImageManager(string baseName, Assembly assembly, ImageManagerType type, string contentPath)
		{
			m_imageManagerType = type;
			m_imageManagerSource = baseName;
			m_imageManagerAssembly = assembly;
            m_imageManagerPath = contentPath;
			Init();
		}

        public ImageManager(string baseName, Assembly assembly, ImageManagerType type) : this(baseName, assembly, type, null) { }
		/// <summary>
		/// Takes the disposing=false path, which only drops references and does not touch the
		/// reader or the dictionaries.
		/// </summary>
		~ImageManager()  
		{
		    Dispose(false);
		}
		
		#endregion Constructors 
		
		#region IDisposable Members
		
		public void Dispose()
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}
		
		#endregion
		
		#region Protected methods
		/// <summary>
		/// Closing the reader and clearing the mappings and cache happen only on an explicit
		/// Dispose; both paths then null all three references.
		/// </summary>
		protected virtual void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( m_resourceReader != null )
				{
					m_resourceReader.Close();
				}
				if( m_imageMappings != null )
				{
				    m_imageMappings.Clear();
				}
				if( m_images != null )
				{
					Collect( false );
				}
			}
			m_resourceReader = null;
		    m_imageMappings = null;
			m_images = null;
		}
		#endregion
		#region Properties (2) 

		public Size CurrentDpi
		{
			get
			{
				return GraphicsEx.CurrentDpi;
			}
		}

		#endregion Properties 
		
		#region Methods (6) 
		#region Public methods (4)
		/// <summary>
		/// Returns the cached bitmap or loads it; the result is null when the name has no mapping
		/// or no image data is found.
		/// </summary>
		public Bitmap GetImage( string name )
		{
			Bitmap bitmap = null;
			// Try to get image from image collection.
			if( ! m_images.TryGetValue( name, out bitmap ) )
			{
				// Load image into collection if it is not there yet.
				bitmap = LoadImage( name );
			}
			// GetPixel(0,0) probes a cached bitmap that may have been disposed elsewhere; either
			// exception triggers a fresh load, which also replaces the cache entry.
			try
			{
				if( bitmap != null )
				{
					// see if image has been already disposed
					bitmap.GetPixel( 0, 0 );
				}
			}
			catch( ObjectDisposedException )
			{
				// Image has been invalidated, load new image version...
				bitmap = LoadImage( name );
			}
			catch( ArgumentException )
			{
				// Image has been invalidated, load new image version...
				bitmap = LoadImage( name );
			}
			return bitmap;
		}
		
		/// <summary>
		/// Checks the mappings, not the cache, so true means the name can be loaded, not that it
		/// already has been.
		/// </summary>
		public bool ContainsImage( string name )
		{
			return m_imageMappings.ContainsKey( name );
		}

		public void Collect( bool forceCollection )
		{
			if( m_images != null )
			{
			    m_images.Clear();
			}
			// With forceCollection set, GC.Collect runs right after the cache is emptied, so
			// bitmaps no longer referenced are reclaimed at once.
			if( forceCollection )
			{
				GC.Collect();
			}
			DrawHelper.CollectAlphaBitmaps();
		}
		/// <summary>
		/// Adds the file as a Content mapping through AddImage, so it replaces an existing mapping
		/// of that name when its DPI is at least as close to the screen's.
		/// </summary>
		public void AddImageFileMapping( string imageName, Size imageDpi, string imageFile )
		{
			if( ! File.Exists( imageFile ) )
			{
				throw new FileNotFoundException( imageFile );
			}
			AddImage( imageName, imageDpi, imageFile, ImageManagerMappingType.Content );
		}
		#endregion Public methods 
		
		#region Non-public methods (2) 

		/// <summary>
		/// Creates both dictionaries, then fills the mappings from the source that
		/// m_imageManagerType selects.
		/// </summary>
		private void Init()
		{
			m_imageMappings = new Dictionary<string, ImageManagerMapping>();
			m_images = new Dictionary<string, Bitmap>();

			if( m_imageManagerAssembly != null )
			{
				switch( m_imageManagerType )
				{
					case ImageManagerType.ResX:
					{
						// resources are inside resource file
						string resFileName = GetResourceFileName();

						// Construct a ResourceReader.
						Stream resReaderStream = m_imageManagerAssembly.GetManifestResourceStream( resFileName );
						// A missing stream makes construction fail here rather than at the first
						// GetImage.
						if( resReaderStream == null )
						{
							throw new MissingManifestResourceException( String.Format( "Missing '{0}' resource.", resFileName ) );
						}
						m_resourceReader = new ResourceReader( resReaderStream );
						GetResXImageMappings();
						break;
					}
					case ImageManagerType.Embedded:
					{
						GetEmbeddedImageMappings();
						break;
					}
					case ImageManagerType.Content:
					{
						// Only an empty or relative path is resolved against the assembly's
						// folder. An empty path takes the last dot segment of the source: for
						// example, 'App.Images' gives the folder 'Images'. A source with no dot,
						// or one ending in a dot, is used whole.
						if( string.IsNullOrEmpty( m_imageManagerPath )
							|| ! Path.IsPathRooted( m_imageManagerPath ) )
						{
							// CodeBase is a URI, so its directory part goes through Uri to become
							// a local path before the separators are normalized.
							string applicationPath = new Uri( Path.GetDirectoryName( m_imageManagerAssembly.GetName().CodeBase ) ).LocalPath;
							applicationPath = applicationPath.Replace( Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar );
							if( string.IsNullOrEmpty( m_imageManagerPath ) )
							{
								m_imageManagerPath = m_imageManagerSource;
								int pos = m_imageManagerSource.LastIndexOf('.');
								if (pos >= 0 && pos < m_imageManagerSource.Length - 1)
								{
									m_imageManagerPath = m_imageManagerSource.Substring(pos + 1);
								}
							}
							m_imageManagerPath = Path.Combine( applicationPath, m_imageManagerPath );
						}
						GetContentImageMappings();
						break;
					}
				}
			}
		}
		#region Helper functions (3) 

        /// <summary>
        /// Resolves the mapping to a stream, a byte array or a file name, loads it at the screen's
        /// scale and caches any non-null result.
        /// </summary>
        private Bitmap LoadImage(string name)
		{
			ImageManagerMapping mapping = null;
			if( ! m_imageMappings.TryGetValue( name, out mapping ) || mapping == null )
			{
				return null;
			}
			Bitmap bitmap = null;
            byte[] imageData = null;
            Stream stream = null;
			string fileName = null;
			Size dpi = mapping.Dpi;

			// Default mappings are read according to the manager's source kind; Content mappings
			// always name a file, whatever that kind is.
			if( mapping.Type == ImageManagerMappingType.Default )
			{
				string path = mapping.ImagePath;
				switch( m_imageManagerType )
				{
					case ImageManagerType.ResX:
					{
						IDictionaryEnumerator dictEnum = m_resourceReader.GetEnumerator();
						while( dictEnum.MoveNext() )
						{
							// Each load walks the whole reader, comparing keys case-insensitively.
							// A value that is neither a Stream nor a byte[] leaves both sources
							// null, and the load returns null.
							if( StringEx.Compare( path, Convert.ToString( dictEnum.Key ), true ) == 0 )
							{
								object obj = dictEnum.Value;
								if( obj is Stream )
								{
									stream = obj as Stream;
								}
								else
								{
									imageData = obj as byte[];
								}
								break;
							}
						}
                        
						// reading from MemoryStream is safe
						if( stream is MemoryStream ) 
						{
							// Copies the resource stream into a fresh MemoryStream positioned at
							// 0, so the bitmap reads its own copy from the start.
							MemoryStream size_test = new MemoryStream( (int) stream.Length );
							(stream as MemoryStream ).WriteTo( size_test );
							size_test.Position = 0;
							stream = size_test;
						}
						break;
					}
					case ImageManagerType.Embedded:
					{
						stream = m_imageManagerAssembly.GetManifestResourceStream( path );
						break;
					}
					case ImageManagerType.Content:
					{
						fileName = path;
						break;
					}
				}
			}
			else if( mapping.Type == ImageManagerMappingType.Content )
			{
				fileName = mapping.ImagePath;
			}
			else
			{
				return null;	// Not found.
			}

			// Load image (and scale it to current DPI).
			bitmap = LoadImageForDpi( stream, imageData, fileName, dpi, CurrentDpi );

			// Store loaded image in map.
			if( bitmap != null )
			{
				m_images[ name ] = bitmap;
			}
			// Runs only after LoadImageForDpi returns. Content never sets a stream, so in practice
			// only Embedded manifest streams are disposed; the ResX copy is not.
			if( stream != null )
			{
				if( m_imageManagerType == ImageManagerType.Embedded || m_imageManagerType == ImageManagerType.Content )
				{
					stream.Dispose();
				}
				stream = null;
			}
			return bitmap;
		}

        /// <summary>
        /// Uses the first non-null source in the order stream, byte array, file name. With equal
        /// DPI the image loads unscaled; otherwise each axis is scaled by newDpi divided by oldDpi,
        /// so a 96x96 variant on a 192x192 screen gets a scale of 2.0 on both axes.
        /// </summary>
        private Bitmap LoadImageForDpi(Stream imageStream, byte[] imageData, string fileName, Size oldDpi, Size newDpi)
		{
			// Check if scaling is needed.
			if( oldDpi.Width == newDpi.Width && oldDpi.Height == newDpi.Height )
			{
				if( imageStream != null )
				{
					return BitmapEx.FromStream( imageStream );
				}
				if(imageData != null)
				{
					return BitmapEx.FromArray(imageData);
				}
				if( ! StringEx.IsNullOrEmpty( fileName ) )
				{
					return BitmapEx.FromFile( fileName );
				}
				return null;	// silly, a bitmap without image data
			}

			// Scale image to current DPI.
			SizeF scale = new SizeF( ( (float) newDpi.Width ) / ( (float) oldDpi.Width ),
				( (float) newDpi.Height ) / ( (float) oldDpi.Height ) );
			if( imageStream != null )
			{
				return BitmapEx.FromStream( imageStream, scale );
			}
			if(imageData != null)
			{
				return BitmapEx.FromArray(imageData, scale);
			}
			if( ! StringEx.IsNullOrEmpty( fileName ) )
			{
				return BitmapEx.FromFile( fileName, scale );
			}
			return null;	// silly, a bitmap without image data
		}

		/// <summary>
		/// For example, 'App.Images' gives the manifest name 'App.Images.resources'.
		/// </summary>
		private string GetResourceFileName()
		{
			return m_imageManagerSource + ".resources";
		}

		/// <summary>
		/// Example: with source 'App.Images', the resource 'App.Images.logo.96x96.png' loses its
		/// extension to become 'App.Images.logo.96x96'. Its last segment gives the DPI 96x96, and
		/// after the DPI segment and the 11-character prefix are removed, the name is 'logo'.
		/// </summary>
		private void GetEmbeddedImageMappings()
		{
			string sourceName = m_imageManagerSource + ".";

			string[] resourceNames = m_imageManagerAssembly.GetManifestResourceNames();
			foreach (string resourceName in resourceNames)
			{
                if (resourceName.StartsWith(sourceName, StringComparison.OrdinalIgnoreCase))
				{
					// Image name.
					string name = GetImageName( Path.GetFileNameWithoutExtension( resourceName ) );
					name = name.Remove( 0, sourceName.Length );
					// Image dpi.
					Size dpi = GetImageDpi( Path.GetFileNameWithoutExtension( resourceName ) );

                    ImageManagerMapping mapping = null;
					if (m_imageMappings.TryGetValue(name, out mapping))
					{
						Size mappingDpi = mapping.Dpi;
						// Distance is the length of the difference from CurrentDpi, truncated. At
						// 192x192, a 96x96 variant is 135 away and a 192x192 variant 0. Here a tie
						// keeps the earlier mapping, whereas AddImage replaces it.
						int difDpi = GetSizeLength( GetSizeSubstract( CurrentDpi, dpi ) );
						int difOlderDpi = GetSizeLength( GetSizeSubstract( CurrentDpi, mappingDpi ) );
						// Check if resource has better DPI.
						m_imageMappings[ name ] = ( difDpi < difOlderDpi ) ?
							new ImageManagerMapping( ImageManagerMappingType.Default, dpi, resourceName ) : 
							mapping;
					}
					else
					{
						// First resource with image name.
						m_imageMappings.Add( name, new ImageManagerMapping( ImageManagerMappingType.Default, dpi, resourceName ) );
					}
				}
			}
		}

		/// <summary>
		/// Keys are read as name.WxH, so 'logo.96x96' maps 'logo' at 96x96, and a key without a dot
		/// maps under itself at Size.Empty.
		/// </summary>
		private void GetResXImageMappings()
		{
			IDictionaryEnumerator dictEnum = m_resourceReader.GetEnumerator();
			while( dictEnum.MoveNext() )
			{
				// Image name.
				string name = Convert.ToString( dictEnum.Key );
				string imageName = GetImageName( name );
				// Image dpi.
				Size dpi = GetImageDpi( name );

				AddImage( imageName, dpi, name, ImageManagerMappingType.Default );
			}
		}

		/// <summary>
		/// Uses &lt;=, so on an equal distance the newer variant replaces the existing one. ResX
		/// scanning, AddImageFileMapping and ReadXml all go through here.
		/// </summary>
		void AddImage( string imageName, Size imageDpi, string resourceName, ImageManagerMappingType type )
		{
			ImageManagerMapping mapping = null;
			if( m_imageMappings.TryGetValue( imageName, out mapping ) )
			{
				Size mappingDpi = mapping.Dpi;
				int difDpi = GetSizeLength( GetSizeSubstract( CurrentDpi, imageDpi ) );
				int difOlderDpi = GetSizeLength( GetSizeSubstract( CurrentDpi, mappingDpi ) );
				// Check if resource has better DPI.
				m_imageMappings[ imageName ] = ( difDpi <= difOlderDpi ) ?
					new ImageManagerMapping( type, imageDpi, resourceName ) : mapping;
			}
			else
			{
				// First resource with image name.
				m_imageMappings.Add( imageName, new ImageManagerMapping( type, imageDpi, resourceName ) );
			}
		}

		/// <summary>
		/// Example: for folder 'C:\App\Images', the file 'C:\App\Images\icons\ok.96x96.png' maps as
		/// 'icons.ok' at 96x96. The mapping is Default with the full file path, which LoadImage
		/// opens as a file because the manager is of the Content kind.
		/// </summary>
		private void GetContentImageMappings()
		{
			if( Directory.Exists( m_imageManagerPath ) )
			{
				List<string> files = new List<string>();
				BuildContentFiles( files, m_imageManagerPath );
				foreach( string filePath in files )
				{
					string name = GetImageName( filePath );
					string imageName = GetImageName( name );
					// The +1 removes the separator after the folder, which requires that
					// m_imageManagerPath has no trailing separator.
					imageName = imageName.Remove( 0, m_imageManagerPath.Length + 1 );
					imageName = imageName.Replace( Path.DirectorySeparatorChar, '.' ).Replace( Path.AltDirectorySeparatorChar, '.' );
					Size dpi = GetImageDpi( name );

					ImageManagerMapping mapping = null;
					if( m_imageMappings.TryGetValue( imageName, out mapping ) )
					{
						Size mappingDpi = mapping.Dpi;
						int difDpi = GetSizeLength( GetSizeSubstract( CurrentDpi, dpi ) );
						int difOlderDpi = GetSizeLength( GetSizeSubstract( CurrentDpi, mappingDpi ) );
						// Check if resource has better DPI.
						m_imageMappings[ imageName ] = ( difDpi < difOlderDpi ) ?
							new ImageManagerMapping( ImageManagerMappingType.Default, dpi, filePath ) :
							mapping;
					}
					else
					{
						// First resource with image name.
						m_imageMappings.Add( imageName, new ImageManagerMapping( ImageManagerMappingType.Default, dpi, filePath ) );
					}
				}
			}
		}

		/// <summary>
		/// Adds the folder's files, then recurses into each subfolder depth first; this order
		/// decides which of two equally close variants survives.
		/// </summary>
		private void BuildContentFiles( List<string> files, string path )
		{
			files.AddRange( Directory.GetFiles( path ) );
			string[] subdirs = Directory.GetDirectories( path );
			foreach( string subdir in subdirs )
			{
				BuildContentFiles( files, subdir );
			}
		}

		/// <summary>
		/// Parses the last dot segment as WxH, so 'logo.96x96' gives 96x96. A name with no dot, or
		/// whose last segment does not split into two parts, gives Size.Empty, and a part that is
		/// not an integer makes Convert.ToInt32 throw FormatException.
		/// </summary>
		private static Size GetImageDpi( string resourceName )
		{
			int pos = resourceName.LastIndexOf( '.' );
			if( pos < 0 )
			{
				return Size.Empty;
			}
			string[] dpi = resourceName.Substring( pos + 1 ).Split( new char[]{ 'x' } );
			if( dpi.Length != 2 )
			{
				return Size.Empty;
			}
			return new Size( Convert.ToInt32( dpi[ 0 ] ), Convert.ToInt32( dpi[ 1 ] ) );
		}

		/// <summary>
		/// Cuts at the last dot: 'logo.96x96' gives 'logo', and a name with no dot is returned
		/// whole.
		/// </summary>
		private static string GetImageName( string resourceName )
		{
			int pos = resourceName.LastIndexOf( '.' );
			if( pos < 0 )
			{
				return resourceName;
			}
			return resourceName.Substring( 0, pos );
		}

		/// <summary>
		/// The cast truncates: (3,4) gives 5 and (1,1) gives 1.
		/// </summary>
		private static int GetSizeLength( Size size )
		{
			return (int) MathEx.Sqrt( size.Width * size.Width + size.Height * size.Height );
		}

		private static Size GetSizeSubstract( Size size1, Size size2 )
		{
			return new Size( size1.Width - size2.Width, size1.Height - size2.Height );
		}

		#endregion Helper functions 
		#endregion Non-public methods 
		#endregion Methods 

		#region IXmlSerializable Members

		#region GetSchema (1) 

		/// <summary>
		/// IXmlSerializable expects null from this method.
		/// </summary>
		public XmlSchema GetSchema()
		{
			return null;
		}

		#endregion GetSchema 


		#region ReadXml (1) 

		/// <summary>
		/// Reads Image elements until the reader reaches an EndElement. Type 'FromResources' gives
		/// a Default mapping and anything else a Content one, and Dpi 'W,H' defaults to 96,96. An
		/// element with a Name but no Source is saved from its base64 content, but only when the
		/// reader is an XmlTextReader.
		/// </summary>
		public void ReadXml( XmlReader reader )
		{
			if( m_imageMappings == null )
			{
				return;
			}
			string themePath = null;
			while( reader.Read() && reader.NodeType != XmlNodeType.EndElement )
			{
				if( reader.NodeType == XmlNodeType.Element && reader.Name == "Image" )
				{
					string imageName = reader[ "Name" ];
					string imagePath = reader[ "Source" ];
					if( !string.IsNullOrEmpty( imageName ) )
					{
						Size dpi = new Size( 96, 96 );
						ImageManagerMappingType type = ImageManagerMappingType.Content;
						string sValue = reader[ "Type" ];
						if( !string.IsNullOrEmpty( sValue ) && sValue == "FromResources" )
						{
							type = ImageManagerMappingType.Default;
						}
						sValue = reader[ "Dpi" ];
						if( !string.IsNullOrEmpty( sValue ) )
						{
							string[] vals = sValue.Split( ',' );
							// A part that is not numeric makes int.Parse throw, and a value
							// without a comma throws IndexOutOfRangeException.
							dpi = new Size( int.Parse( vals[ 0 ] ), int.Parse( vals[ 1 ] ) );
						}
						if( !string.IsNullOrEmpty( imagePath ) )
						{
							AddImage( imageName, dpi, imagePath, type );
						}
						else if( reader is XmlTextReader )
						{
							if( themePath == null )
							{
								// Resolved once per ReadXml call as 'Theme' under the executing
								// assembly's folder. File.Exists is false for a directory, so
								// CreateDirectory runs each time; it does nothing when the folder
								// already exists.
								themePath = Path.GetDirectoryName( Assembly.GetExecutingAssembly().GetName().CodeBase );
								if( themePath != null )
								{
									themePath += "\\Theme";
									if( !File.Exists( themePath ) )
									{
										Directory.CreateDirectory( themePath );
									}
								}
								else
								{
									// An empty folder makes SaveBase64ImageData build a path that
									// starts with a backslash.
									themePath = string.Empty;
								}
							}

							imagePath = SaveBase64ImageData( themePath, imageName, (XmlTextReader) reader, dpi );
							AddImage( imageName, dpi, imagePath, ImageManagerMappingType.Content );
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Writes to folder\name.WxH.png, so 'logo' at 96x96 becomes 'logo.96x96.png' and the name
		/// and DPI can later be parsed back from the file name. Names containing a separator are
		/// rejected, so the file cannot land outside folder.
		/// </summary>
		string SaveBase64ImageData( string folder, string name, XmlTextReader reader, Size dpi )
		{
			if( name.IndexOf( Path.DirectorySeparatorChar ) >= 0 || name.IndexOf( Path.AltDirectorySeparatorChar ) >= 0 )
			{
				throw new ArgumentException( String.Format( "Invalid image name '{0}'.", name ), "name" );
			}
			string path = string.Format( "{0}\\{1}.{2}x{3}.png", folder, name, dpi.Width.ToString(), dpi.Height.ToString() );
			// An existing file is reused, not rewritten; the element's content is then skipped by
			// reading up to its end element, unless the element is empty.
			if( !File.Exists( path ) )
			{
				using( FileStream file = File.Open( path, FileMode.Create ) )
				{
					// In order to minimize memory requirements load the binary image data in 8K blocks.
					byte[] binaryData = new byte[ 8000 ];
					// A failure while decoding is swallowed, which leaves whatever blocks were
					// already written in the file, and the path is still returned.
					try
					{
						using( MemoryStream decoded = new MemoryStream() )
						{
							int bytesRead;
							while( ( bytesRead = reader.ReadBase64( binaryData, 0, 8000 ) ) > 0 )
							{
								file.Write( binaryData, 0, bytesRead );
							}
						    decoded.Position = 0;
						}
					}
					catch
					{
					}
					binaryData = null;
					file.Close();
				}
			}
			else if( !reader.IsEmptyElement )
			{
				while( reader.Read() && reader.NodeType != XmlNodeType.EndElement )
				{
				}
			}
			return path;
		}

		#endregion ReadXml 
		#region WriteXml (1) 

		/// <summary>
		/// Wraps one Image element per mapping in an ImageManager element, using the attributes
		/// ReadXml reads; Content mappings omit Type, which ReadXml reads back as Content.
		/// </summary>
		public void WriteXml( XmlWriter writer )
		{
			if( m_imageMappings != null )
			{
				writer.WriteStartElement( "ImageManager" );
				{
					foreach( KeyValuePair<string, ImageManagerMapping> kvp in m_imageMappings )
					{
						ImageManagerMapping mapping = kvp.Value;
						writer.WriteStartElement( "Image" );
						writer.WriteAttributeString( "Name", kvp.Key );
						writer.WriteAttributeString( "Source", mapping.ImagePath );
						if( mapping.Type == ImageManagerMappingType.Default )
						{
							writer.WriteAttributeString( "Type", "FromResources" );
						}
						writer.WriteAttributeString( "Dpi", string.Format( "{0},{1}", mapping.Dpi.Width, mapping.Dpi.Height ) );

						writer.WriteEndElement();
					}
				}
				writer.WriteEndElement();
			}
		}

		#endregion WriteXml 

		#endregion
	}
}
