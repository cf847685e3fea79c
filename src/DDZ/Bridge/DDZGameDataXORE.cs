/*
 * XORs each byte with the key, repeating the key cyclically, and returns a new array; a second
 * pass with the same key restores the input.
 */
namespace DDZ.Bridge
{
    public class DDZGameDataXORE
    {
        public static byte[] DDZXOR(byte[] data, byte[] key)
        {
            byte[] data2 = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                data2[i] = (byte)(data[i] ^ key[i % key.Length]);
            }
            return data2;
        }
    }
    
}
