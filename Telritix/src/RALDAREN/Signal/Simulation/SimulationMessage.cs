namespace RALDAREN.Signal.Simulation
{
	/// <summary>
	/// A simulation request; SimulationResponse.ApplyNodes hands each reply element to the
	/// handler of the matching Node.
	/// </summary>
	public class SimulationMessage
	{
		public class Node
		{
			public Node(NodeType type, INodeHandler handler)
			{
				Type = type;
				Handler = handler;
			}

			public NodeType Type { get; }

			public INodeHandler Handler { get; }
		}
	}
}
