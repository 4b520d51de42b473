using System;
using System.IO;
using System.Xml.Serialization;

namespace Plugins
{
	/// <summary>
	/// Writes objects to disk as XML and reads them back.
	/// </summary>
	public static class Serialize
	{
		public static void SerializeXMLToDisk(object obj, string path)
		{
			using (StreamWriter w = new StreamWriter(path))
				new XmlSerializer(obj.GetType()).Serialize(w, obj);
		}

		/// <summary>
		/// Gives null when the file can't be read as the type.
		/// </summary>
		public static object DeserializeXMLFromDisk(string path, Type type)
		{
			try
			{
				using (StreamReader r = new StreamReader(path))
					return new XmlSerializer(type).Deserialize(r);
			}
			catch (InvalidOperationException)
			{
				return null;
			}
		}
	}
}
