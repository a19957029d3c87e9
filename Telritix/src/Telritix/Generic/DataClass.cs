/*
 * Pairs an integer header with an integer array, storing the array reference as given, so later
 * changes the caller makes to it show through GetData.
 */
namespace Telritix.Generic
{
    public class DataClass
    {
        // members 
        int m_header;
        int[] m_data;

        // constructor(s)
        public DataClass(int header, int[] data)
        {
            m_header = header;
            m_data = data;
        }

        // property accessors
        public int GetHeader
        {
            get { return m_header;}
        }

        public int[] GetData
        {
            get { return m_data; }
        }

    }
}
