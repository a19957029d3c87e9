/*
 * Pairs a source ID, fixed at construction, with a replaceable list of signal headers that starts
 * out null.
 */
using System.Collections;

namespace RALDAREN.Signal
{
	public sealed class SourceHeader
	{
		private int _source_id;
		private IList _header_list;
	
		public SourceHeader(int source_id)
		{
			_source_id = source_id;
		}

		public int SourceID
		{
			get { return _source_id; }
		}

		public IList SignalHeaders
		{
			get { return _header_list; }
			set { _header_list = value; }
		}
	}
}
