/*
 * Node handlers build a request element for each NodeType and then apply its XML response.
 */
using System.Xml;

namespace RALDAREN.Signal.Simulation
{
	public enum NodeType { Query, Get, Set }

	public interface INodeHandler
	{
		XmlElement GetMessage(NodeType nt, XmlDocument doc);
		void ApplyResponse(NodeType nt, XmlDocument doc, XmlElement node);
	}
}
