/*
 * Builds a table of the 32 single-bit masks so a bit can be looked up by its index.
 */
namespace nsSELTALIAConst
{
    /// <summary>
    /// 定数関係のクラス
    /// </summary>
    public class LIBConst
    {
        private uint[] m_auiBit32 = new uint[32];   // 1ビットずつのマスク (0:0x00000001 ～ 31:0x80000000)

        public LIBConst()
        {
            for (int i = 0; i < m_auiBit32.Length; i++)
            {
                m_auiBit32[i] = (uint)1 << i;
            }
        }

        public uint[] UIBit32
        {
            // Returns the array itself, so a write into it changes the masks for every later
            // reader.
            get { return m_auiBit32; }
        }
    }
}
