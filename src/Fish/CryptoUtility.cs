/*
 * Provides static BigInteger helpers built on modular exponentiation with exponent 65537 against
 * one of two fixed moduli, used both to check a signature and to transform hex input. It also
 * converts between decimal and hexadecimal text, dumps bytes as hex, XORs buffers and builds
 * random id strings. Hex input always goes through HexToDecimalString before BigInteger.Parse.
 * Results come back either as decimal text (verification) or lowercase hex (encryption), and no
 * state is kept beyond the read-only tables.
 */
using System.Collections.Generic;
using System.Numerics;
using System.Text;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 加密工具。
    /// 依赖: System.Numerics.dll 对应 .NET 4.0 的 System.Numerics。
    /// </summary>
    public class CryptoUtility : MonoBehaviour
    {
        #region 数据
        static readonly string HEX_CHARS = "0123456789abcdef";
        /// <summary>
        /// The key argument of the ModPow methods indexes this table, so only 0 and 1 are valid;
        /// any other value throws IndexOutOfRangeException.
        /// </summary>
        private static readonly BigInteger[] Modulus = new BigInteger[]
        {
            BigInteger.Parse("156699356327158090950460526416214476353957345610409029006195795965304844626251638617111961034131334694230724959487373815794580480375248895680445196775301851274003362763340841144010694645818765749926526443181026697522128654649880516249454190003330367064766248073409178896892656159062324050439879109135025791429"),
            BigInteger.Parse("129349513395613862698109400036893326059750674206839916040448575048560621789510843598281007903607458214001552517244375872681496691521246186237843030629595306849794371707635435607297291389255926869280577012611723774133615814702968600644425805820415264939068637940999878607413642699045983999566399755580411072369")
        };
        private static readonly BigInteger PublicExponent = new BigInteger(65537);
        #endregion

        #region 验签

        /// <summary>
        /// Hex text is turned into decimal digits first because BigInteger.Parse is given plain
        /// decimal text here. Characters that are not hex digits count as 0, as HexToDecimalString
        /// shows.
        /// </summary>
        private static BigInteger ParseHexNumber(string hexNum)
        {
            // BigInteger 不认为 16进制  需要转成 10进制
            return BigInteger.Parse(HexToDecimalString(hexNum));
        }

        /// <summary>
        /// 验签
        /// </summary>
        public static bool VerifySignature(string decData, string hexSig, int key)
        {
            // Raises the signature to 65537 modulo the chosen modulus and compares the decimal
            // text of the result with decData by exact string equality. decData must therefore be
            // a plain decimal number with no sign, spaces or leading zeros.
            return BigInteger.ModPow(ParseHexNumber(hexSig), PublicExponent, Modulus[key]).ToString() == decData;
        }
		#endregion

		#region 编码相关

		/// <summary>
		/// 加密 16进制数字
		/// </summary>
		public static string EncryptHexNumber(string hexNum, int key)
        {
            // BigInteger's "x" format prepends a 0 when the top nibble is 8 or above (128 gives
            // "080"), so the output length is not fixed.
            return BigInteger.ModPow(ParseHexNumber(hexNum), PublicExponent, Modulus[key]).ToString("x");
        }

        public static string EncryptBigInteger(BigInteger bignum, int key)
        {
            return BigInteger.ModPow(bignum, PublicExponent, Modulus[key]).ToString("x");
        }

        public static string CreateUUID()
        {
            var uuid = System.Guid.NewGuid().ToString().Replace("-", "");
            // Random.Range with ints excludes its upper bound. The first character therefore comes
            // from HEX_CHARS indices 1 to 14 and is never '0' or 'f'. It is followed by the first
            // 23 to 30 characters of the dashless 32-character GUID, so the total length is 24 to
            // 31.
            return HEX_CHARS.Substring(UnityEngine.Random.Range(1, 15), 1) + uuid.Substring(0, UnityEngine.Random.Range(23, 31));
        }
		#endregion

		#region 进制转换

        /// <summary>
        /// Repeatedly divides the decimal string by 16 using long division and prepends each
        /// remainder as a hex digit. For example, "255" gives remainder 15 with quotient "15", then
        /// remainder 15 with quotient "0", so the result is "ff".
        /// </summary>
        public static string DecimalStringToHexString(string decimalString)
        {
            string result = "";
            string restOfNumber = decimalString;
            
            // Input "0" skips the loop and returns an empty string. The input must contain decimal
            // digits only, with no sign.
            while (restOfNumber != "0")
            {
                string newRestOfNumber = "";
                int r = 0;
                
                for (int i = 0; i < restOfNumber.Length; i++)
                {
                    // r carries the remainder from the previous digit. Since sum is at most
                    // 15*10+9 = 159, each quotient sum / 16 is a single decimal digit (at most 9).
                    int sum = r * 10 + (restOfNumber[i] - '0');
                    newRestOfNumber += (sum / 16).ToString();
                    r = sum % 16;
                }
                
                result = HEX_CHARS[r] + result;
                // Trimming the leading zeros lets the loop end. An all-zero quotient becomes empty
                // and is reset to "0" below.
                restOfNumber = newRestOfNumber.TrimStart('0');
                
                if (string.IsNullOrEmpty(restOfNumber))
                    restOfNumber = "0";
            }
            
            return result;
        }

        /// <summary>
        /// Keeps the number as a list of decimal digits, least significant first, and for each hex
        /// character multiplies by 16 and adds the digit. For example, "1F" goes [0] → [1] →
        /// 1*16+15 = 31 → [1,3], which is printed from the end as "31".
        /// </summary>
        public static string HexToDecimalString(string hexNumber)
        {
            List<int> value = new List<int> { 0 };

            // Uppercasing accepts a–f. Any other character, such as the x of a "0x" prefix or a
            // minus sign, becomes digit 0 instead of being rejected.
            foreach (char c in hexNumber.ToUpper())
            {
                int hexDigit;

                if (c >= 'A' && c <= 'F')
                    hexDigit = 10 + (c - 'A');
                else if (c >= '0' && c <= '9')
                    hexDigit = (c - '0');
                else
                    hexDigit = 0;

                MultiplyBy16AndAdd(value, hexDigit);
            }

            StringBuilder decimalString = new StringBuilder();

            // Zero digits at the most significant end are skipped. Empty or all-zero input appends
            // nothing and falls through to return "0".
            bool leadingZero = true;
            for (int i = value.Count - 1; i >= 0; i--)
            {
                if (value[i] != 0 || !leadingZero)
                {
                    leadingZero = false;
                    decimalString.Append(value[i]);
                }
            }

            if (decimalString.Length <= 0)
                return ("0");
            else
                return (decimalString.ToString());
        }

        /// <summary>
        /// Multiplies the little-endian decimal digit list by 16 in place, using addValue as the
        /// starting carry. Any carry left at the top is appended as new high digits, so the list
        /// only grows.
        /// </summary>
        private static void MultiplyBy16AndAdd(List<int> value, int addValue)
        {
            int carry = addValue;

            for (int pos = 0; pos < value.Count; pos++)
            {
                int intResult = (value[pos] * 16) + carry;
                value[pos] = (intResult % 10);

                carry = (intResult / 10);
            }

            while (carry > 0)
            {
                value.Add((carry % 10));

                carry /= 10;
            }
        }
        #endregion

        #region 加密相关

        /// <summary>
        /// Writes length bytes starting at offset as two lowercase hex characters each. offset +
        /// length must not exceed data.Length.
        /// </summary>
        public static string ToHexString(byte[] data, int offset, int length)
        {
            StringBuilder hex = new StringBuilder(length * 2);

            for (int i = 0; i < length; i++)
            {
                hex.Append(data[offset + i].ToString("x2"));
            }

            return hex.ToString();
        }

        public static string ToHexString(byte[] data)
        {
            return ToHexString(data, 0, data.Length);
        }

        /// <summary>
        /// XORs the buffer in place, cycling the key from its first byte for positions counted from
        /// offset, so a second pass with the same key restores the data. An empty key with length
        /// above 0 throws DivideByZeroException from i % 0.
        /// </summary>
        public static void XorCoding(byte[] buffer, int offset, int length, byte[] key)
        {
            int keyLength = key.Length;
            for (int i = 0; i < length; i++)
            {
                buffer[offset + i] = (byte)(buffer[offset + i] ^ key[i % keyLength]);
            }
        }
        #endregion
    }
}
