/*
 * Parses an XML response string and keeps its root "responses" element. Each child of that
 * element, in order, goes to the handler of the message node at the same index. Malformed XML is
 * rethrown as a SimulationException that wraps the XmlException.
 */
using System;
using System.Collections;
using System.Xml;
using RALDAREN.Signal.Simulation;

namespace RALDAREN.Signal.Simulation
{
	public class SimulationResponse
	{
		XmlDocument _doc;
		XmlElement _elem;

		public SimulationResponse(string response)
		{
			_doc = new XmlDocument();
			try
			{
				_doc.LoadXml(response);
			}
			catch(XmlException x)
			{
				throw new SimulationException("Invalid XML response format.", x);
			}
			_elem = _doc["responses"];				
		}


		public void ApplyNodes(IList node_list)
		{
			// Pairing is by position only, so the node count must equal the child count exactly;
			// otherwise a SimulationException is thrown.
			if(node_list.Count == _elem.ChildNodes.Count)
			{
				for(int i=0; i<node_list.Count; i++)
				{
					XmlElement resp_xml = _elem.ChildNodes[i] as XmlElement;
					SimulationMessage.Node node = node_list[i] as SimulationMessage.Node;					
					node.Handler.ApplyResponse(node.Type, _doc, resp_xml);					
				}
			}
			else throw new SimulationException("Response nodes do not match message nodes.");
		}

		public void Reset()
		{
			_elem.RemoveAll();
		}

		public override string ToString()
		{
			return _elem.OuterXml;
		} 
		

	}
}
