/*
 * A sortable wrapper for a tree node's text and tag. PopulateListBox uses it to sort completion
 * entries with Array.Sort.
 */
using System;
using System.Windows.Forms;

namespace NewInputWindow
{
	/// <summary>
	/// This class just wraps a TreNode for sorting & display.
	/// </summary>
	public class MemberItem : IComparable
	{
		string _displayTest;
		public string DisplayText
		{
			get { return _displayTest; }
			set { _displayTest = value; }
		}

		object _tag;
		public object Tag
		{
			get { return _tag; }
			set { _tag = value; }
		}

		/// <summary>
		/// Orders entries by DisplayText. A null argument ranks this item after it, and a
		/// non-MemberItem throws ArgumentException.
		/// </summary>
		public int CompareTo(object obj)
		{
			int result=1;
			if (obj != null)
			{
				if (obj is MemberItem)
				{
					MemberItem cmi = (MemberItem) obj;
					return this.DisplayText.CompareTo(cmi.DisplayText);
				}
				else
				{
					throw new ArgumentException();
				}
			}
			return result;
		}
	}
}
