/*
 * Builds and parses the game's socket frames for firing and catching, and also handles plain JSON
 * messages. An outgoing frame starts with a four-character hex length, followed by a payload that
 * begins with '$fs' and a command byte, then fixed-offset big-endian fields. The payload is XORed
 * with the optional sendKey and then with a keystream derived from seed and the payload length.
 * Incoming data is run through the keystream XOR, then the recvKey XOR, and is zlib-decompressed
 * into a shared 64 KB buffer. It is then either decoded field by field into a JObject or parsed as
 * JSON text. The seed and the SHA-1 keys registered through AddKey are static state shared by
 * every caller.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Security.Cryptography;
using Ionic.Zlib;
using UnityEngine;
using UnityEngine.Networking;
using System.Text;
using System.Collections.Generic;

namespace Fish
{
    public class NetCoder
    {
        /// <summary>
        /// Command bytes are written at payload index 3, right after '$fs'. The encoders send the
        /// VERIFY codes and Decode dispatches on the response, broadcast, success, failure and
        /// upgrade codes.
        /// </summary>
        private const int CMD_FIRE_VERIFY = 0x01;
        private const int CMD_FIRE_RESPONSE = 0x02;
        private const int CMD_FIRE_BROADCAST = 0x03;
        private const int CMD_CATCH_VERIFY = 0x04;
        private const int CMD_CATCH_SUCCESS = 0x05;
        private const int CMD_CATCH_FAILED = 0x06;
        private const int CMD_CATCH_VERIFY2 = 0x07;
        private const int CMD_CATCH_SUCCESS2 = 0x08;
        private const int CMD_TURRET_FIRE_VERIFY = 0x0B;
        private const int CMD_TURRET_FIRE_RESPONSE = 0x0C;
        private const int CMD_TURRET_FIRE_BROADCAST = 0x0D;
        private const int CMD_TURRET_CATCH_VERIFY = 0x0E;
        private const int CMD_TURRET_CATCH_SUCCESS = 0x0F;
        private const int CMD_TURRET_CATCH_FAILED = 0x10;
        private const int CMD_TURRET_CATCH_VERIFY2 = 0x11;
        private const int CMD_UPGRADE_PROTOCOL = 0x12;

        /// <summary>
        /// Added to each span length to seed the keystream. Sender and receiver must hold the same
        /// value, or every frame decodes to garbage.
        /// </summary>
        public static uint seed = 0;
        /// <summary>
        /// Null means no key layer on outgoing payloads; ApplySendKey sets it from keyList.
        /// </summary>
        public static byte[] sendKey = null;
        /// <summary>
        /// Null means no key layer on incoming data. ApplyRecvKey sets it, and so does an
        /// upgrade_protocol frame arriving in Decode.
        /// </summary>
        public static byte[] recvKey = null;
        /// <summary>
        /// Holds up to 128 SHA-1 digests of 20 bytes each; callers refer to a key by its index in
        /// this list.
        /// </summary>
        private static List<byte[]> keyList = new List<byte[]>();
        /// <summary>
        /// Shared output of Decompress. Decoders read from it directly, so each Decode overwrites
        /// the bytes of the previous message, and only one Decode may run at a time.
        /// </summary>
        private static byte[] uncompressBuffer = new byte[64 * 1024];


        public static void ResetSeed()
        {
            // Drops the seed and both key layers and starts a fresh key list, so any index handed
            // out before the reset no longer refers to a key.
            seed = 0;
            sendKey = null;
            recvKey = null;
            keyList = new List<byte[]>();
        }

        public static int AddKey(string uuid)
        {
            // New keys are appended while fewer than 128 exist. After that, every call overwrites
            // slot 0 and returns 0.
            var index = keyList.Count;
            const int MAX_KEY_NUM = 128;
            if (keyList.Count >= MAX_KEY_NUM)
            {
                index = 0;
            }
            else
            {
                keyList.Add(null);
            }

            using (SHA1Managed sha1Managed = new SHA1Managed())
            {
                // The key is the 20-byte SHA-1 of the UUID's UTF-8 bytes, so the same UUID always
                // gives the same key.
                keyList[index] = sha1Managed.ComputeHash(Encoding.UTF8.GetBytes(uuid));
            }

            return index;
        }

        public static void ApplySendKey(int index)
        {
            // Throws for an index that AddKey has not returned yet. The array reference is shared
            // with keyList, so a later overwrite of that slot by AddKey does not change a key
            // already applied.
            sendKey = keyList[index];
        }

        public static void ApplyRecvKey(int index)
        {
            recvKey = keyList[index];
        }

        /// <summary>
        /// Reads the four-character hex length header written by EncodeNumber; for example "0020"
        /// gives 0x20 = 32.
        /// </summary>
        public static ushort DecodeNumber(byte[] buffer)
        {
            // 0x30 0x30 0x30 0x30 "0000"
            if (buffer[0] == 48 && buffer[1] == 48 && buffer[2] == 48 && buffer[3] == 48)
            {
                return 0;
            }

            // Each character is one nibble, most significant first: "a01f" gives 10<<12 + 0<<8 +
            // 1<<4 + 15 = 40991.
            int v3 = Ascii2Int(buffer[0]);
            int v4 = Ascii2Int(buffer[1]);
            int v5 = Ascii2Int(buffer[2]);
            int v6 = Ascii2Int(buffer[3]);
            return (ushort)((v3 << 12) + (v4 << 8) + (v5 << 4) + v6);
        }

        public static int Encode(string str, byte[] buffer, int offset)
        {
            // The text is written after four bytes reserved for the header. Only those UTF-8 bytes
            // are XORed, and the header holds their count, not the frame total.
            int encodeLength = Encoding.UTF8.GetBytes(str, 0, str.Length, buffer, offset + 4);
            XorEncode(buffer, offset + 4, encodeLength);
            EncodeNumber(buffer, offset, (ushort)encodeLength);
            // The returned size includes the header: "hi" gives 2 payload bytes, header "0002" and
            // a result of 6.
            return 4 + encodeLength;
        }


        public static JObject Decode(byte[] buffer, int length)
        {
            // The keystream layer is removed first, over the full received length, which must
            // equal the length the sender XORed. The key layer follows if a receive key is set.
            XorCodeing(buffer, 0, length);
            if (recvKey != null)
            {
                CryptoUtility.XorCoding(buffer, 0, length, recvKey);
            }

            int uncompreddedLength = Decompress(buffer);
            JObject obj = null;
            // A '$fs' prefix marks a binary frame whose byte 3 is the command. Anything else is
            // treated as UTF-8 JSON text of uncompreddedLength bytes. A command with no case below
            // leaves the result null.
            if (uncompressBuffer[0] == '$' && uncompressBuffer[1] == 'f' && uncompressBuffer[2] == 's')
            {
                switch (uncompressBuffer[3])
                {
                    case CMD_FIRE_RESPONSE:
                        obj = DecodeFireResponse(uncompressBuffer);
                        break;
                    case CMD_FIRE_BROADCAST:
                        obj = DecodeFireBroadCast(uncompressBuffer);
                        break;
                    case CMD_CATCH_SUCCESS:
                        obj = DecodeCatchSuccess(uncompressBuffer);
                        break;
                    case CMD_CATCH_SUCCESS2:
                        obj = DecodeCatchSuccess2(uncompressBuffer);
                        break;
                    case CMD_CATCH_FAILED:
                        obj = DecodeCatchFailed(uncompressBuffer);
                        break;
                    case CMD_TURRET_FIRE_RESPONSE:
                        obj = DecodeTurretFireResponse(uncompressBuffer);
                        break;
                    case CMD_TURRET_FIRE_BROADCAST:
                        obj = DecodeTurretFireBroadCast(uncompressBuffer);
                        break;
                    case CMD_TURRET_CATCH_SUCCESS:
                        obj = DecodeTurretCatchSuccess(uncompressBuffer);
                        break;
                    case CMD_TURRET_CATCH_FAILED:
                        obj = DecodeTurretCatchFailed(uncompressBuffer);
                        break;
                    // This case only switches the receive key; for it, Decode returns null.
                    case CMD_UPGRADE_PROTOCOL:
                        DecodeUpgradeProtocol(uncompressBuffer);
                        break;
                }
            }
            else
            {
                var json = Encoding.UTF8.GetString(uncompressBuffer, 0, uncompreddedLength);
                // JObject.Parse throws when the text is not a JSON object, and the exception
                // reaches the caller.
                obj = JObject.Parse(json);
            }

            return obj;
        }

        public static int EncodeUpgradeProtocol(byte[] buffer, int offset,
            int keyIndex, string keyData)
        {
            // Inner layout: key index byte, three zero bytes, the hex length of keyData at
            // offset+8, then keyData from offset+12.
            buffer[offset + 4] = (byte)keyIndex;
            buffer[offset + 5] = 0;
            buffer[offset + 6] = 0;
            buffer[offset + 7] = 0;
            var encodeLength = Encoding.UTF8.GetBytes(keyData, 0, keyData.Length, buffer, offset + 4 + 4 + 4);
            EncodeNumber(buffer, offset + 4 + 4, (ushort)encodeLength);
            // This header counts the whole frame including its own four bytes: 10 bytes of key
            // data give 22, written as "0016".
            EncodeNumber(buffer, offset, (ushort)(encodeLength + 12));
            // 从 buffer + 4 开始，数据长度为 encodeLength + 8
            XorEncode(buffer, offset + 4, encodeLength + 8);
            // Only the outer header is left un-XORed. The returned size equals the value in that
            // header.
            return encodeLength + 12;
        }

        public static int EncodeFireVerify(byte[] buffer, int offset, long userId, long tableId,
            int seatId, short weaponId, float x, float y, int bulletId)
        {
            // 0x30 0x30 0x30 0x30 "0000"
            // 0x30 0x30 0x32 0x30 "0020"
            buffer[offset + 0] = 0x30;
            buffer[offset + 1] = 0x30;
            buffer[offset + 2] = 0x32;
            buffer[offset + 3] = 0x30;
            // 0x24 0x66 0x73 '$fs'
            buffer[offset + 0 + 4] = 0x24;
            buffer[offset + 1 + 4] = 0x66;
            buffer[offset + 2 + 4] = 0x73;
            // cmd 打枪验证请求
            buffer[offset + 3 + 4] = CMD_FIRE_VERIFY;
            // user id
            Ulong2Bytes((ulong)userId, buffer, offset + 8);
            // table id
            Ulong2Bytes((ulong)tableId, buffer, offset + 16);
            // seat id
            buffer[offset + 24] = (byte)seatId;
            // weapon id
            Ushort2Bytes((ushort)weaponId, buffer, offset + 25);
            // 方向
            Float2Bytes(x, buffer, offset + 27);
            Float2Bytes(y, buffer, offset + 31);
            // 子弹ID
            buffer[offset + 35] = (byte)bulletId;
            // The XOR covers the 32 payload bytes from offset+4 to offset+35, so the "0020" header
            // stays readable. Seat and bullet ids keep only their low byte, so 300 is sent as 44.
            XorEncode(buffer, offset + 4, 32);
            return 4 + 32;
        }

        public static int EncodeTurretFireVerify(byte[] buffer, int offset, long userId, long tableId,
            int seatId, short weaponId, float x, float y, int bulletId, int bulletType)
        {
            // Same layout as EncodeFireVerify plus a bullet-type byte at offset+36, so the payload
            // is 33 bytes and the header reads "0021".
            buffer[offset + 0] = 0x30;
            buffer[offset + 1] = 0x30;
            buffer[offset + 2] = 0x32;
            buffer[offset + 3] = 0x31;

            buffer[offset + 0 + 4] = 0x24;
            buffer[offset + 1 + 4] = 0x66;
            buffer[offset + 2 + 4] = 0x73;
            buffer[offset + 3 + 4] = CMD_TURRET_FIRE_VERIFY;

            Ulong2Bytes((ulong)userId, buffer, offset + 8);
            Ulong2Bytes((ulong)tableId, buffer, offset + 16);
            buffer[offset + 24] = (byte)seatId;
            Ushort2Bytes((ushort)weaponId, buffer, offset + 25);
            Float2Bytes(x, buffer, offset + 27);
            Float2Bytes(y, buffer, offset + 31);
            buffer[offset + 35] = (byte)bulletId;
            buffer[offset + 36] = (byte)bulletType;
            XorEncode(buffer, offset + 4, 33);
            return 4 + 33;
        }

        public static int EncodeCatchVerify(byte[] buffer, int offset, long userId, long tableId, int seatId,
            int bulletId, short weaponId, short fishId, float dirx, float diry, byte cmd = CMD_CATCH_VERIFY)
        {
            // 0x30 0x30 0x30 0x30 "0000"
            // 0x30 0x30 0x32 0x32 "0022"
            buffer[offset + 0] = 0x30;
            // Header "0022" announces 34 payload bytes: user id at 8, table id at 16, seat at 24,
            // bullet at 25, weapon at 26–27, fish at 28–29, dirx at 30–33 and diry at 34–37.
            buffer[offset + 1] = 0x30;
            buffer[offset + 2] = 0x32;
            buffer[offset + 3] = 0x32;
            // 0x24 0x66 0x73 '$fs'
            buffer[offset + 0 + 4] = 0x24;
            buffer[offset + 1 + 4] = 0x66;
            buffer[offset + 2 + 4] = 0x73;
            // cmd 打鱼验证请求
            buffer[offset + 3 + 4] = cmd;
            // user id
            Ulong2Bytes((ulong)userId, buffer, offset + 8);
            // table id
            Ulong2Bytes((ulong)tableId, buffer, offset + 16);
            // seat id
            buffer[offset + 24] = (byte)seatId;
            // 子弹id
            buffer[offset + 25] = (byte)bulletId;
            // weapon id
            Ushort2Bytes((ushort)weaponId, buffer, offset + 26);
            // fish id
            Ushort2Bytes((ushort)fishId, buffer, offset + 28);
            // 方向
            Float2Bytes(dirx, buffer, offset + 30);
            Float2Bytes(diry, buffer, offset + 34);
            // The cmd parameter lets the three wrappers below reuse this exact layout, changing
            // only the command byte.
            XorEncode(buffer, offset + 4, 34);
            return 4 + 34;
        }

        public static int EncodeCatchVerify2(byte[] buffer, int offset, long userId, long tableId, int seatId,
            int bulletId, short weaponId, short fishId, float dirx, float diry)
        {
            return EncodeCatchVerify(buffer, offset, userId, tableId, seatId, bulletId, weaponId, fishId, dirx, diry,
                CMD_CATCH_VERIFY2);
        }

        public static int EncodeTurretCatchVerify(byte[] buffer, int offset, long userId, long tableId, int seatId,
            int bulletId, short weaponId, short fishId, float dirx, float diry)
        {
            return EncodeCatchVerify(buffer, offset, userId, tableId, seatId, bulletId, weaponId, fishId, dirx, diry,
                CMD_TURRET_CATCH_VERIFY);
        }

        public static int EncodeTurretCatchVerify2(byte[] buffer, int offset, long userId, long tableId, int seatId,
            int bulletId, short weaponId, short fishId, float dirx, float diry)
        {
            return EncodeCatchVerify(buffer, offset, userId, tableId, seatId, bulletId, weaponId, fishId, dirx, diry,
                CMD_TURRET_CATCH_VERIFY2);
        }

        private static int Decompress(byte[] input)
        {
            using (var unzip = new ZlibStream(new MemoryStream(input), CompressionMode.Decompress))
            {
                // The byte count returned by Read is used only for JSON text. Binary decoders read
                // fixed offsets whatever the count is.
                return unzip.Read(uncompressBuffer, 0, uncompressBuffer.Length);
            }
        }

        /// <summary>
        /// Fire response layout after '$fs' and the command: bullet at 4, weapon at 5–6, reason at
        /// 7, gold at 8–15 and total gold at 16–23, all big-endian.
        /// </summary>
        private static JObject DecodeFireResponse(byte[] buffer)
        {
            var bulletId = buffer[4];
            var weaponId = Bytes2Ushort(buffer, 5);
            var reason = buffer[7];
            // Unsigned 64-bit values are cast to long, so values at or above 2^63 come out
            // negative.
            var gold = (long)Bytes2Ulong(buffer, 8);
            var totalGold = (long)Bytes2Ulong(buffer, 16);
            var obj = new JObject();
            obj.Add("cmd", "fire_response");
            obj.Add("bulletId", bulletId);
            obj.Add("weaponId", weaponId);
            obj.Add("reason", reason);
            obj.Add("gold", gold);
            obj.Add("totalGold", totalGold);
            return obj;
        }

        /// <summary>
        /// Same as the fire response but with a bullet type at 5, which moves every later field on
        /// by one byte.
        /// </summary>
        private static JObject DecodeTurretFireResponse(byte[] buffer)
        {
            var bulletId = buffer[4];
            var bulletType = buffer[5];
            var weaponId = Bytes2Ushort(buffer, 6);
            var reason = buffer[8];
            var gold = (long)Bytes2Ulong(buffer, 9);
            var totalGold = (long)Bytes2Ulong(buffer, 17);
            var obj = new JObject();
            obj.Add("cmd", "turret_fire_response");
            obj.Add("bulletId", bulletId);
            obj.Add("bulletType", bulletType);
            obj.Add("weaponId", weaponId);
            obj.Add("reason", reason);
            obj.Add("gold", gold);
            obj.Add("totalGold", totalGold);
            return obj;
        }

        /// <summary>
        /// Broadcast of another seat's shot: seat at 4, bullet at 5, weapon at 6–7, x at 8–11, y at
        /// 12–15 and gold at 16–23.
        /// </summary>
        private static JObject DecodeFireBroadCast(byte[] buffer)
        {
            var seatId = buffer[4];
            var bulletId = buffer[5];
            var weaponId = Bytes2Ushort(buffer, 6);
            var x = Bytes2Float(buffer, 8);
            var y = Bytes2Float(buffer, 12);
            var gold = (long)Bytes2Ulong(buffer, 16);

            var obj = new JObject();
            obj.Add("cmd", "fire_broadcast");
            obj.Add("seatId", seatId);
            obj.Add("bulletId", bulletId);
            obj.Add("weaponId", weaponId);
            obj.Add("x", x);
            obj.Add("y", y);
            obj.Add("gold", gold);
            return obj;
        }

        /// <summary>
        /// Bullet type sits at 6, which moves weapon, direction and gold on by one byte compared
        /// with DecodeFireBroadCast.
        /// </summary>
        private static JObject DecodeTurretFireBroadCast(byte[] buffer)
        {
            var seatId = buffer[4];
            var bulletId = buffer[5];
            var bulletType = buffer[6];
            var weaponId = Bytes2Ushort(buffer, 7);
            var x = Bytes2Float(buffer, 9);
            var y = Bytes2Float(buffer, 13);
            var gold = (long)Bytes2Ulong(buffer, 17);

            var obj = new JObject();
            obj.Add("cmd", "turret_fire_broadcast");
            obj.Add("seatId", seatId);
            obj.Add("bulletId", bulletId);
            obj.Add("bulletType", bulletType);
            obj.Add("weaponId", weaponId);
            obj.Add("x", x);
            obj.Add("y", y);
            obj.Add("gold", gold);
            return obj;
        }

        /// <summary>
        /// Shared by the plain and turret success frames; cmd only changes the label in the result.
        /// </summary>
        private static JObject DecodeCatchSuccess(byte[] buffer, string cmd = "catch_success")
        {
            var seatId = buffer[4];
            var bulletId = buffer[5];
            var weaponId = Bytes2Ushort(buffer, 6);
            var fishId = Bytes2Ushort(buffer, 8);
            var x = Bytes2Float(buffer, 10);
            var y = Bytes2Float(buffer, 14);
            // The item count is a single byte, so a frame lists at most 255 items. The item
            // records start at 19.
            var itemCount = buffer[18];

            var obj = new JObject();
            obj.Add("cmd", cmd);
            obj.Add("seatId", seatId);
            obj.Add("bulletId", bulletId);
            obj.Add("weaponId", weaponId);
            obj.Add("fishId", fishId);
            obj.Add("dirx", x);
            obj.Add("diry", y);
            var items = new JArray();
            for (int i = 0; i < itemCount; ++i)
            {
                // Each item record is 6 bytes, a 2-byte id then a 4-byte count, so item 1 has its
                // id at 25 and its count at 27.
                int itemIdOffset = 19 + i * 6;
                int itemCountOffset = 19 + i * 6 + 2;
                var itemId = Bytes2Ushort(buffer, itemIdOffset);
                // Counts of 2^31 or more turn negative in the int cast.
                var count = (int)Bytes2Uint(buffer, itemCountOffset);
                var item = new JObject();
                item.Add("itemId", itemId);
                item.Add("count", count);
                items.Add(item);
            }

            obj.Add("items", items);
            return obj;
        }

        private static JObject DecodeCatchSuccess2(byte[] buffer)
        {
            var seatId = buffer[4];
            var bulletId = buffer[5];
            var weaponId = Bytes2Ushort(buffer, 6);
            var fishId = Bytes2Ushort(buffer, 8);
            var x = Bytes2Float(buffer, 10);
            var y = Bytes2Float(buffer, 14);
            var itemCount = buffer[18];

            var obj = new JObject();
            obj.Add("cmd", "catch_success2");
            obj.Add("seatId", seatId);
            obj.Add("bulletId", bulletId);
            obj.Add("weaponId", weaponId);
            obj.Add("fishId", fishId);
            obj.Add("dirx", x);
            obj.Add("diry", y);
            var items = new JArray();
            for (int i = 0; i < itemCount; ++i)
            {
                // Same header as DecodeCatchSuccess, but each item here is 10 bytes with an 8-byte
                // count, so item 1 has its id at 29 and its count at 31.
                int itemIdOffset = 19 + i * 10;
                int itemCountOffset = 19 + i * 10 + 2;
                var itemId = Bytes2Ushort(buffer, itemIdOffset);
                var count = (long)Bytes2Ulong(buffer, itemCountOffset);
                var item = new JObject();
                item.Add("itemId", itemId);
                item.Add("count", count);
                items.Add(item);
            }

            obj.Add("items", items);
            return obj;
        }

        private static JObject DecodeTurretCatchSuccess(byte[] buffer)
        {
            return DecodeCatchSuccess(buffer, "turret_catch_success");
        }

        /// <summary>
        /// Failure frames carry only the bullet at 4, the fish at 5–6 and the reason at 7.
        /// </summary>
        private static JObject DecodeCatchFailed(byte[] buffer, string cmd = "catch_failed")
        {
            var bulletId = buffer[4];
            var fishId = Bytes2Ushort(buffer, 5);
            var reason = buffer[7];
            var obj = new JObject();
            obj.Add("cmd", cmd);
            obj.Add("bulletId", bulletId);
            obj.Add("fishId", fishId);
            obj.Add("reason", reason);
            return obj;
        }

        private static JObject DecodeTurretCatchFailed(byte[] buffer)
        {
            return DecodeCatchFailed(buffer, "turret_catch_failed");
        }

        private static JObject DecodeUpgradeProtocol(byte[] buffer)
        {
            // The key index byte selects the receive key for every later Decode. An index that
            // AddKey never returned throws.
            byte key = buffer[4];
            ApplyRecvKey(key);
            var obj = new JObject();
            obj.Add("cmd", "upgrade_protocol");
            obj.Add("key", key);
            return obj;
        }

        /// <summary>
        /// The XOR is symmetric: running it twice with the same seed and length restores the data,
        /// so this method serves both encoding and decoding.
        /// </summary>
        public static void XorCodeing(byte[] buffer, int index, int length)
        {
            // The keystream depends on the length, so the same bytes XORed as part of a longer
            // span give different output. With seed 0 and length 32, the keystream starts from 32.
            var randSeed = seed + (uint)length;

            for (int i = index, end = index + length; i < end; ++i)
            {
                randSeed = TyRand(randSeed);
                var rand = randSeed % 0xFF;
                buffer[i] ^= (byte)rand;
            }
        }

        /// <summary>
        /// The key layer is applied first and the keystream second; Decode removes them in the
        /// opposite order.
        /// </summary>
        public static void XorEncode(byte[] buffer, int index, int length)
        {
            if (sendKey != null)
            {
                CryptoUtility.XorCoding(buffer, index, length, sendKey);
            }

            XorCodeing(buffer, index, length);
        }

        private static uint TyRand(uint randSeed)
        {
            // Linear congruential step that keeps bits 16–30 of the wrapped 32-bit product, giving
            // values from 0 to 32767.
            return (randSeed * 1103515245 + 12345) / 65536 % 32768;
        }

        /// <summary>
        /// Writes n as four lowercase hex characters, most significant nibble first: 300 (0x012C)
        /// becomes "012c".
        /// </summary>
        private static void EncodeNumber(byte[] buffer, int offset, ushort n)
        {
            int a = (n & 0xF000) >> 12;
            int b = (n & 0x0F00) >> 8;
            int c = (n & 0x00F0) >> 4;
            int d = (n & 0x000F);
            buffer[offset + 0] = Int2Ascii(a);
            buffer[offset + 1] = Int2Ascii(b);
            buffer[offset + 2] = Int2Ascii(c);
            buffer[offset + 3] = Int2Ascii(d);
        }

        /// <summary>
        /// Accepts digits and letters of either case. Letters past 'f' map to values above 15, and
        /// any other byte maps to 0, so a malformed header never throws here.
        /// </summary>
        private static int Ascii2Int(byte n)
        {
            if (n >= 48 && n <= 57)
            {
                return n - 48;
            }

            if (n >= 65 && n <= 90)
            {
                return n - 55;
            }

            if (n >= 97 && n <= 122)
            {
                return n - 87;
            }

            return 0;
        }

        /// <summary>
        /// Values 10–15 map to 'a'–'f', because 10 + 0x57 = 0x61.
        /// </summary>
        private static byte Int2Ascii(int n)
        {
            if (n >= 0x00 && n <= 0x09)
            {
                return (byte)(n + 0x30);
            }

            return (byte)(n + 0x57);
        }

        /// <summary>
        /// All the integer helpers use big-endian order, most significant byte first.
        /// </summary>
        private static ushort Bytes2Ushort(byte[] buffer, int offset)
        {
            return (ushort)((buffer[offset + 0] << 8) | (buffer[offset + 1]));
        }

        private static uint Bytes2Uint(byte[] buffer, int offset)
        {
            return (uint)(buffer[offset + 0] << 24 | buffer[offset + 1] << 16 | buffer[offset + 2] << 8 |
                          buffer[offset + 3]);
        }

        private static ulong Bytes2Ulong(byte[] buffer, int offset)
        {
            return
                (ulong)buffer[offset + 0] << 56 |
                (ulong)buffer[offset + 1] << 48 |
                (ulong)buffer[offset + 2] << 40 |
                (ulong)buffer[offset + 3] << 32 |
                (ulong)buffer[offset + 4] << 24 |
                (ulong)buffer[offset + 5] << 16 |
                (ulong)buffer[offset + 6] << 8 |
                (ulong)buffer[offset + 7];
        }

        private static float Bytes2Float(byte[] buffer, int offset)
        {
            if (BitConverter.IsLittleEndian)
            {
                // The reversal happens inside the caller's buffer on little-endian machines, so
                // the same offset cannot be read as a float twice.
                Array.Reverse(buffer, offset, 4);
            }

            return BitConverter.ToSingle(buffer, offset);
        }

        private static void Ushort2Bytes(ushort n, byte[] buffer, int offset)
        {
            buffer[offset + 0] = (byte)(n >> 8);
            buffer[offset + 1] = (byte)(n & 0xFF);
        }

        private static void Uint2Bytes(uint n, byte[] buffer, int offset)
        {
            buffer[offset + 0] = (byte)(n >> 24);
            buffer[offset + 1] = (byte)((n >> 16) & 0xFF);
            buffer[offset + 2] = (byte)((n >> 8) & 0xFF);
            buffer[offset + 3] = (byte)(n & 0xFF);
        }

        private static void Ulong2Bytes(ulong n, byte[] buffer, int offset)
        {
            buffer[offset + 0] = (byte)(n >> 56);
            buffer[offset + 1] = (byte)((n >> 48) & 0xFF);
            buffer[offset + 2] = (byte)((n >> 40) & 0xFF);
            buffer[offset + 3] = (byte)((n >> 32) & 0xFF);
            buffer[offset + 4] = (byte)((n >> 24) & 0xFF);
            buffer[offset + 5] = (byte)((n >> 16) & 0xFF);
            buffer[offset + 6] = (byte)((n >> 8) & 0xFF);
            buffer[offset + 7] = (byte)(n & 0xFF);
        }

        /// <summary>
        /// Writes the float's IEEE bits big-endian, matching Bytes2Float; for example, 1.0f becomes
        /// 3F 80 00 00.
        /// </summary>
        private static unsafe void Float2Bytes(float n, byte[] buffer, int offset)
        {
            var p = (byte*)&n;
            if (BitConverter.IsLittleEndian)
            {
                buffer[offset + 0] = p[3];
                buffer[offset + 1] = p[2];
                buffer[offset + 2] = p[1];
                buffer[offset + 3] = p[0];
            }
            else
            {
                buffer[offset + 0] = p[0];
                buffer[offset + 1] = p[1];
                buffer[offset + 2] = p[2];
                buffer[offset + 3] = p[3];
            }
        }
    }
}
