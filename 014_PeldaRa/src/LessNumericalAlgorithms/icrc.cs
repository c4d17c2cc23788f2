using System.Linq;
using System.Windows.Forms;

namespace PeldaRa.LessNumericalAlgorithms
{
    public class Icrc
    {
        public Icrc()
        {
        }

        private ushort LOBYTE(ushort x)
        {
            return (ushort)(x & 0xff);
        }
        private ushort HIBYTE(ushort x)
        {
            return (ushort)(x >> 8);
        }

        /// <summary>
        /// Table-driven CRC over the first len chars of bufptr, starting from crc. Each char must
        /// be below 256, since it indexes rchr and the table directly.
        /// </summary>
        public ushort icrc(ushort crc, char[] bufptr, ulong len, int jinit, int jrev)
        {
            Icrc1 m_icrc1 = new Icrc1();

            ushort[] icrc_table = new ushort[256];	// index by an 8-bit byte
            ushort init_flag = 0;
            // Entry i holds i with its eight bits reversed, built from the nibble table it.
            // Example: 0x01 maps to 0x80.
            char[] rchr = new char[256];		// bit-reversed chars, index by an 8-bit char
            ulong i;					// counter
            ushort icrc_val = crc;				// initial answer
            int[] it = new int[] { 0, 8, 4, 12, 2, 10, 6, 14, 1, 9, 5, 13, 3, 11, 7, 15 };

            // init_flag is a local set to zero just above, so both tables are rebuilt on every
            // call.
            if (init_flag == 0)
            {
                /* Makes the operation "reverse bits of chars in a & 0x0f, not carry fwd" */
                for (i = 0; i <= 0xff; ++i)
                    rchr[i] = (char)((it[i & 0x0f] << 4) | it[i >> 4]);

                /* Make icrc_table */
                init_flag = 1;
                for (i = 0; i <= 0xff; ++i)
                {
                    // Entry i is the CRC update for high byte i with a zero data byte, so the main
                    // loop only needs one lookup per char.
                    icrc_table[i] = (ushort)(m_icrc1.icrc1((ushort)(i << 8), '\0'));
                }
            }


            /* Generate answer */
            if (jinit >= 0)
                icrc_val = (ushort)(jinit | (jinit << 8));
            else if (jrev < 0)
                icrc_val = (ushort)(rchr[HIBYTE(icrc_val)] | (rchr[LOBYTE(icrc_val)] << 8));

            for (i = 0; i < len; ++i)
            {
                // The table index is the data byte XOR the CRC high byte. The low byte moves up
                // into the high byte.
                icrc_val = (ushort)(icrc_table[(jrev < 0 ? rchr[bufptr[i]] : bufptr[i]) ^ HIBYTE(icrc_val)]
                         ^ (LOBYTE(icrc_val) << 8));

            }
            // Reversed mode reverses and swaps the bytes again, so the result can be fed back in
            // as crc.
            if (jrev < 0)
                return (ushort)(rchr[HIBYTE(icrc_val)] | (rchr[LOBYTE(icrc_val)] << 8));
            else
                return (ushort)icrc_val;
        }

    }      // end of class Icrc

    public class Arcsum
    {
        public Arcsum()
        {
        }

        /* 
            Summation of arithmetic codes.
                iin[]; The bytes to be summed.  Most significant is in iin[0].
                iout[]; The result.
                ja; Addition to lest significant byte.
                nwk; Number of bytes in iin and iout.
                nrad; Radix of representation (a power of 2).
                nc; Number of bytes of iin and iout to which the carry is to be propagated
         */
        public void arcsum(int[] iin, int[] iout, int ja, int nwk, int nrad, int nc)
        {
            int j, karry = 0;

            for (j = nwk; j > nc; j--)
            {
                int ja1 = ja;
                // ja1 - ja*nrad is ja mod nrad, the part of the addend that belongs to this digit.
                ja /= nrad;
                /* 
                    Total, including carry from previous stage,
                    less contribution to be carried forward.
                 */
                iout[j - 1] = iin[j - 1] + (ja1 - ja * nrad) + karry;
                // A single subtraction is enough while each digit stays below nrad, because the
                // sum is then under 2*nrad.
                if (iout[j - 1] >= nrad)
                {
                    iout[j - 1] -= nrad;
                    karry = 1;
                }
                else
                {
                    karry = 0;
                }
            }
            /*
                Most significant bytes require no arithmetic unless a carry is
                being propagated
             */
            iout[nc - 1] = iin[nc - 1] + ja + karry;
        }

    }      // end of arcsum
}
