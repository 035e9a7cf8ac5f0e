using System.Xml.Serialization;

namespace IxnotorLibrary.Serialization
{
	/// <summary>
	/// Keeps objects as XML files through the XmlSerializer.
	/// </summary>
	public static class XMLWriter
	{
		/// <summary>
		/// Item1 tells whether the file could be read; Item2 is the object, or default when it could not.
		/// </summary>
		public static (bool, T) Read<T>(string path)
		{
			try
			{
				using var stream = File.OpenRead(path);
				return (true, (T)new XmlSerializer(typeof(T)).Deserialize(stream));
			}
			catch (Exception)
			{
				return (false, default);
			}
		}

		public static void Write<T>(string path, T value)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			using var stream = File.Create(path);
			new XmlSerializer(typeof(T)).Serialize(stream, value);
		}
	}
}
