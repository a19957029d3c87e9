/*
 * Holds one list of 16-bit values, exposed as Tx1Data, which starts empty and is read or replaced
 * by reference.
 */
namespace TxSweep
{
  using System.Collections.Generic;
  using log4net;

  public class TxToneData
  {
    private List<short> _data = new List<short>();

    public TxToneData()
    {
      _data.Clear();
    }

    public List<short> Tx1Data
    {
      get
      {
        return _data;
      }

      set
      {
        _data = value;
      }
    }
  }
}
