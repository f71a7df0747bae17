using System;
using System.Text;

namespace Network
{
    /// <summary>
    /// The protocol's body cipher (EnmEncryptType XXTEA) with a 128-bit key. Until a session key is
    /// set, and after SetSecretKey(null), the built-in default key is used. The plain length is
    /// stored in the last encrypted word, so a ciphertext is 4 to 7 bytes longer than its text.
    /// </summary>
    public class Encryption
    {
        private static readonly byte[] DEFAULT_KEY = Encoding.ASCII.GetBytes("cs-pkg-xxtea-key");
        private const uint DELTA = 0x9E3779B9;

        private uint[] m_key;

        public Encryption()
        {
            SetSecretKey(null);
        }

        /// <summary>
        /// Keys shorter than 16 bytes are padded with zeros, longer ones cut to 16.
        /// </summary>
        public void SetSecretKey(byte[] key)
        {
            byte[] k = new byte[16];
            byte[] src = (key == null || key.Length == 0) ? DEFAULT_KEY : key;
            Array.Copy(src, k, Math.Min(src.Length, 16));
            m_key = ToUInt32Array(k, 16);
        }

        public byte[] Encrypt(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return data;
            }
            int n = (data.Length + 3) / 4 + 1;
            uint[] v = ToUInt32Array(data, (n - 1) * 4);
            Array.Resize(ref v, n);
            v[n - 1] = (uint)data.Length;
            Encode(v, m_key);
            return ToByteArray(v, n * 4);
        }

        /// <summary>
        /// Returns null when the data cannot be a ciphertext of this key (bad size or stored length).
        /// </summary>
        public byte[] Decrypt(byte[] data)
        {
            if (data == null || data.Length < 8 || data.Length % 4 != 0)
            {
                return null;
            }
            uint[] v = ToUInt32Array(data, data.Length);
            Decode(v, m_key);
            int n = v.Length;
            uint len = v[n - 1];
            int max = (n - 1) * 4;
            if (len > max || len <= max - 4)
            {
                return null;
            }
            return ToByteArray(v, (int)len);
        }

        private static uint MX(uint sum, uint y, uint z, int p, uint e, uint[] k)
        {
            return (((z >> 5) ^ (y << 2)) + ((y >> 3) ^ (z << 4))) ^ ((sum ^ y) + (k[(p & 3) ^ e] ^ z));
        }

        private static void Encode(uint[] v, uint[] k)
        {
            int n = v.Length - 1;
            uint z = v[n], y, sum = 0, e;
            int p, q = 6 + 52 / (n + 1);
            while (q-- > 0)
            {
                sum = unchecked(sum + DELTA);
                e = sum >> 2 & 3;
                for (p = 0; p < n; p++)
                {
                    y = v[p + 1];
                    z = unchecked(v[p] += MX(sum, y, z, p, e, k));
                }
                y = v[0];
                z = unchecked(v[n] += MX(sum, y, z, p, e, k));
            }
        }

        private static void Decode(uint[] v, uint[] k)
        {
            int n = v.Length - 1;
            uint z, y = v[0], e;
            int p, q = 6 + 52 / (n + 1);
            uint sum = unchecked((uint)(q * DELTA));
            while (sum != 0)
            {
                e = sum >> 2 & 3;
                for (p = n; p > 0; p--)
                {
                    z = v[p - 1];
                    y = unchecked(v[p] -= MX(sum, y, z, p, e, k));
                }
                z = v[n];
                y = unchecked(v[0] -= MX(sum, y, z, p, e, k));
                sum = unchecked(sum - DELTA);
            }
        }

        // Little-endian words; the array covers size bytes of data, zero-filled past its end.
        private static uint[] ToUInt32Array(byte[] data, int size)
        {
            uint[] v = new uint[(size + 3) / 4];
            for (int i = 0; i < data.Length && i < size; i++)
            {
                v[i >> 2] |= (uint)data[i] << ((i & 3) << 3);
            }
            return v;
        }

        private static byte[] ToByteArray(uint[] v, int size)
        {
            byte[] b = new byte[size];
            for (int i = 0; i < size; i++)
            {
                b[i] = (byte)(v[i >> 2] >> ((i & 3) << 3));
            }
            return b;
        }
    }
}
