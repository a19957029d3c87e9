using System.Xml;

namespace RALDAREN.Signal
{
	/// <summary>
	/// An object that reads its settings from an XML element (e.g. FrequencyBand, IDeviceFinder).
	/// </summary>
	public interface IXmlLoadable
	{
		bool FromXmlNode(XmlDocument doc, XmlElement node);
	}

	/// <summary>
	/// An object that writes its settings to an XML element.
	/// </summary>
	public interface IXmlWriteable
	{
		bool ToXmlNode(XmlDocument doc, XmlElement node);
	}

	/// <summary>
	/// Base of the describable items (devices, simulations); no caller asks it for members.
	/// </summary>
	public interface IDescriptive
	{
	}
}
