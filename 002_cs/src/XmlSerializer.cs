/*
 * Wrappers around XmlSerializer that write objects as tab-indented UTF-8 XML files and read them
 * back from files or strings. OrderAttribute carries an integer sort order for code that reads it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public class OrderAttribute : Attribute
{
	public int SortOrder;

	public OrderAttribute(int sortOrder)
	{
		SortOrder = sortOrder;
	}
}

/// <summary>
/// Builds the default object that LoadFromStringCtor starts from.
/// </summary>
public delegate object ctor();

public class SimpleXmlSerializer
{
	public ctor Methode;

	private static XmlWriterSettings Settings = new XmlWriterSettings
	{
		Indent = true,
		IndentChars = "\t",
		Encoding = Encoding.UTF8
	};

	/// <summary>
	/// File.Create replaces any existing file. The runtime type of data is serialized, so a
	/// subclass is written with its own members.
	/// </summary>
	public string SaveToFile(object data, string fileName)
	{
		using (Stream output = File.Create(fileName))
		{
			using (XmlWriter xw = XmlWriter.Create(output, Settings))
			{
				new XmlSerializer(data.GetType()).Serialize(xw, data);
			}
		}
		return fileName;
	}

	[SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
	[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
	public T LoadFromFile<T>(string fileName)
	{
		T result = default(T);
		if (File.Exists(fileName))
		{
			using (Stream stream = File.OpenRead(fileName))
			{
				XmlReader reader = XmlReader.Create(stream);
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
				result = (T)xmlSerializer.Deserialize(reader);
			}
		}
		return result;
	}

	public string SaveToString(object data)
	{
		StringBuilder stringBuilder = new StringBuilder();
		return stringBuilder.ToString();
	}

	[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
	[SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
	public T LoadFromString<T>(string xml)
	{
		T result = default(T);
		using (TextReader textReader = new StringReader(xml))
		{
			using (XmlReader reader = new XmlTextReader(textReader) { DtdProcessing = DtdProcessing.Prohibit })
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
				result = (T)xmlSerializer.Deserialize(reader);
			}
		}
		return result;
	}

	[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
	[SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
	public T LoadFromString<T>(string xml, XmlSerializer xs)
	{
		T result = default(T);
		using (TextReader textReader = new StringReader(xml))
		{
			using (XmlReader reader = new XmlTextReader(textReader) { DtdProcessing = DtdProcessing.Prohibit })
			{
				result = (T)xs.Deserialize(reader);
				return result;
			}
		}
	}

	public T LoadFromStringCtor<T>(string xml)
	{
		T result = (T)Methode();
		using (TextReader textReader = new StringReader(xml))
		{
			using (XmlReader reader = new XmlTextReader(textReader) { DtdProcessing = DtdProcessing.Prohibit })
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
				result = (T)xmlSerializer.Deserialize(reader);
			}
		}
		return result;
	}
}
