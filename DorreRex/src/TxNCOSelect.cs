/*
 * Value 3, ENABLE_ALL, equals TX1 (1) plus TX2 (2).
 */
namespace DorreRex
{
    public enum TxNCOSelect
    {
        TAL_TXNCO_DISABLE = 0,
        TAL_TXNCO_TX1_ENABLE = 1,
        TAL_TXNCO_TX2_ENABLE = 2,
        TAL_TXNCO_ENABLE_ALL = 3
    }       
}
