/*
 * Holds a fixed 16384-byte array with a fill count; available is true while size is below 15872.
 */
using UnityEngine;

namespace Fish
{
public class NetBuffer
{
    public bool available 
    { 
        get { return this.size < this.data.Length - 512; } 
    }
    public byte[] data = new byte[16384];
    public int size;
   
}
}
