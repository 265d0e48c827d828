/*
 * Computes a reflected CRC-16 with polynomial 0xA001 (0x8005 bit-reversed), starting from zero
 * with no final XOR, using a 256-entry table the constructor fills once. ComputeChecksumBytes
 * converts the value with BitConverter, so the byte order follows the machine's endianness.
 */
namespace LensDriverController.Logic
{
    public class CRC16IBM {

        public CRC16IBM() {

            ushort value;
            ushort temp;

            for (ushort i = 0; i < table.Length; ++i){
                value = 0;
                temp = i;
                for (byte j = 0; j < 8; ++j)
                {
                    if (((value ^ temp) & 0x0001) != 0)
                    {
                        value = (ushort)((value >> 1) ^ polynomial);                               
                    }
                    else
                    {
                        value >>= 1;
                    }
                    temp >>= 1;
                }
                table[i] = value;
            }
        }

        private const ushort polynomial = 0xA001;

        /// <summary>
        /// The field initializer allocates this before the constructor body runs, so the fill loop
        /// sees a length of 256.
        /// </summary>
        private ushort[] table = new ushort[256];

        public ushort ComputeChecksum(byte[] bytes) {
            ushort crc = 0;
            for (int i = 0; i < bytes.Length; ++i)
            {
                // The low byte of the running CRC XOR the input byte picks the table entry; an
                // empty array returns 0.
                byte index = (byte)(crc ^ bytes[i]);
                crc = (ushort)((crc >> 8) ^ table[index]);
            }
            return crc;
        }

        public byte[] ComputeChecksumBytes(byte[] bytes) {
            ushort crc = ComputeChecksum(bytes);
            return System.BitConverter.GetBytes(crc);
        }

    }
}
