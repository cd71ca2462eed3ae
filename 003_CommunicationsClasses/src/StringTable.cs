/*
 * Holds a block of encrypted bytes that the static constructor decrypts once with Triple DES, then
 * exposes fixed slices of the result as UTF-16 strings. Each accessor reads the byte offset and
 * byte length written in its name, so the byte table and the accessors must stay in step: changing
 * either one shifts or breaks the strings read. The key comes from a constant array and the IV
 * from the executing assembly's full name, so the result depends on that name as well as on the
 * bytes.
 */
namespace CommunicationsClasses
{
    #region Using Directives

    using System;
    using System.Security.Cryptography;
    using System.Text;
    using System.Reflection;

    #endregion

    /// <summary>
    /// Internal and sealed with only static members; all state is set in the static constructor
    /// before any accessor runs.
    /// </summary>
    internal sealed class StringTable
    {
        /// <summary>
        /// Plaintext produced by Decrypt. The furthest slice read ends at byte 1394 (1352 + 42), so
        /// the decrypted data must be at least that long, or GetString throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static readonly byte[] data;
        /// <summary>
        /// Encoding.Unicode is UTF-16 little-endian, so each slice length counts bytes and yields
        /// half as many characters; every length used here is even.
        /// </summary>
        private static readonly Encoding encoding;

        /// <summary>
        /// Bytes 652 to 673 decode to 11 UTF-16 characters; each accessor returns its string typed
        /// as object, so callers must cast it or call ToString.
        /// </summary>
        internal static object Text652Len22()
        {
            return encoding.GetString(data, 652, 22);
        }

        internal static object Text368Len18()
        {
            return encoding.GetString(data, 368, 18);
        }

        /// <summary>
        /// Reads bytes 1352 to 1393, the furthest end of any slice, giving 21 characters.
        /// </summary>
        internal static object Text1352Len42()
        {
            return encoding.GetString(data, 1352, 42);
        }

        internal static object Text386Len38()
        {
            return encoding.GetString(data, 386, 38);
        }

        /// <summary>
        /// Reads bytes 2 and 3, one character, which lies inside the range read by Text0Len32.
        /// </summary>
        internal static object Text2Len2()
        {
            return encoding.GetString(data, 2, 2);
        }

        internal static object Text1090Len22()
        {
            return encoding.GetString(data, 1090, 22);
        }

        /// <summary>
        /// Shares its start at byte 982 with Text982Len14, which reads only the first 14 of these
        /// 30 bytes.
        /// </summary>
        internal static object Text982Len30()
        {
            return encoding.GetString(data, 982, 30);
        }

        /// <summary>
        /// Covers bytes 1112 to 1123, which include the two bytes read by Text1116Len2.
        /// </summary>
        internal static object Text1112Len12()
        {
            return encoding.GetString(data, 1112, 12);
        }

        internal static object Text206Len38()
        {
            return encoding.GetString(data, 206, 38);
        }

        internal static object Text530Len12()
        {
            return encoding.GetString(data, 530, 12);
        }

        /// <summary>
        /// Covers bytes 336 to 367, which include the two bytes read by Text350Len2.
        /// </summary>
        internal static object Text336Len32()
        {
            return encoding.GetString(data, 336, 32);
        }

        /// <summary>
        /// Bytes 1116 and 1117 fall inside Text1112Len12's range, so this reads one character from
        /// the same bytes.
        /// </summary>
        internal static object Text1116Len2()
        {
            return encoding.GetString(data, 1116, 2);
        }

        internal static object Text1338Len14()
        {
            return encoding.GetString(data, 1338, 14);
        }

        internal static object Text308Len12()
        {
            return encoding.GetString(data, 308, 12);
        }

        internal static object Text514Len16()
        {
            return encoding.GetString(data, 514, 16);
        }

        internal static object Text1012Len26()
        {
            return encoding.GetString(data, 1012, 26);
        }

        internal static object Text640Len12()
        {
            return encoding.GetString(data, 640, 12);
        }

        /// <summary>
        /// Covers bytes 476 to 503, which include the four bytes read by Text484Len4.
        /// </summary>
        internal static object Text476Len28()
        {
            return encoding.GetString(data, 476, 28);
        }

        internal static object Text1264Len10()
        {
            return encoding.GetString(data, 1264, 10);
        }

        internal static object Text598Len12()
        {
            return encoding.GetString(data, 598, 12);
        }

        /// <summary>
        /// Reads the first 32 bytes, 16 characters; Text0Len16, Text2Len2 and Text16Len2 all read
        /// bytes inside this range.
        /// </summary>
        internal static object Text0Len32()
        {
            return encoding.GetString(data, 0, 32);
        }

        /// <summary>
        /// Same start as Text982Len30, but it reads only 14 bytes, which is 7 characters.
        /// </summary>
        internal static object Text982Len14()
        {
            return encoding.GetString(data, 982, 14);
        }

        internal static object Text1130Len42()
        {
            return encoding.GetString(data, 1130, 42);
        }

        internal static object Text542Len30()
        {
            return encoding.GetString(data, 542, 30);
        }

        internal static object Text774Len50()
        {
            return encoding.GetString(data, 774, 50);
        }

        /// <summary>
        /// Reads bytes 1274 to 1337, giving 32 characters.
        /// </summary>
        internal static object Text1274Len64()
        {
            return encoding.GetString(data, 1274, 64);
        }

        internal static object Text610Len30()
        {
            return encoding.GetString(data, 610, 30);
        }

        internal static object Text1172Len30()
        {
            return encoding.GetString(data, 1172, 30);
        }

        /// <summary>
        /// Bytes 484 to 487 overlap the range read by Text476Len28.
        /// </summary>
        internal static object Text484Len4()
        {
            return encoding.GetString(data, 484, 4);
        }

        /// <summary>
        /// Bytes 350 and 351 lie inside Text336Len32's range of 336 to 367.
        /// </summary>
        internal static object Text350Len2()
        {
            return encoding.GetString(data, 350, 2);
        }

        /// <summary>
        /// Shares its 16 bytes with the first half of Text0Len32's range.
        /// </summary>
        internal static object Text0Len16()
        {
            return encoding.GetString(data, 0, 16);
        }

        internal static object Text1076Len10()
        {
            return encoding.GetString(data, 1076, 10);
        }

        /// <summary>
        /// The longest slice: 100 bytes from 674 to 773, giving 50 characters. Text728Len10 and
        /// Text768Len6 both read within this range.
        /// </summary>
        internal static object Text674Len100()
        {
            return encoding.GetString(data, 674, 100);
        }

        internal static object Text1222Len34()
        {
            return encoding.GetString(data, 1222, 34);
        }

        /// <summary>
        /// Bytes 16 and 17, inside the first 32-byte slice.
        /// </summary>
        internal static object Text16Len2()
        {
            return encoding.GetString(data, 16, 2);
        }

        internal static object Text250Len16()
        {
            return encoding.GetString(data, 250, 16);
        }

        internal static object Text504Len10()
        {
            return encoding.GetString(data, 504, 10);
        }

        internal static object Text824Len22()
        {
            return encoding.GetString(data, 824, 22);
        }

        internal static object Text272Len36()
        {
            return encoding.GetString(data, 272, 36);
        }

        internal static object Text1202Len20()
        {
            return encoding.GetString(data, 1202, 20);
        }

        internal static object Text244Len6()
        {
            return encoding.GetString(data, 244, 6);
        }

        internal static object Text128Len26()
        {
            return encoding.GetString(data, 128, 26);
        }

        internal static object Text572Len26()
        {
            return encoding.GetString(data, 572, 26);
        }

        internal static object Text424Len52()
        {
            return encoding.GetString(data, 424, 52);
        }

        internal static object Text1256Len8()
        {
            return encoding.GetString(data, 1256, 8);
        }

        /// <summary>
        /// Bytes 768 to 773 are the last six bytes of Text674Len100's range.
        /// </summary>
        internal static object Text768Len6()
        {
            return encoding.GetString(data, 768, 6);
        }

        /// <summary>
        /// Bytes 728 to 737 lie inside Text674Len100's range.
        /// </summary>
        internal static object Text728Len10()
        {
            return encoding.GetString(data, 728, 10);
        }

        internal static object Text846Len60()
        {
            return encoding.GetString(data, 846, 60);
        }

        internal static object Text906Len76()
        {
            return encoding.GetString(data, 906, 76);
        }

        internal static object Text32Len96()
        {
            return encoding.GetString(data, 32, 96);
        }

        internal static object Text176Len30()
        {
            return encoding.GetString(data, 176, 30);
        }

        internal static object Text154Len22()
        {
            return encoding.GetString(data, 154, 22);
        }

        internal static object Text1038Len38()
        {
            return encoding.GetString(data, 1038, 38);
        }

        internal static object Text320Len10()
        {
            return encoding.GetString(data, 320, 10);
        }

        internal static object Text266Len6()
        {
            return encoding.GetString(data, 266, 6);
        }

        internal static object Text1124Len6()
        {
            return encoding.GetString(data, 1124, 6);
        }

        internal static object Text330Len6()
        {
            return encoding.GetString(data, 330, 6);
        }

        /// <summary>
        /// Bytes 1086 to 1089, two characters, sit between the ranges of Text1076Len10 and
        /// Text1090Len22.
        /// </summary>
        internal static object Text1086Len4()
        {
            return encoding.GetString(data, 1086, 4);
        }

        /// <summary>
        /// A static constructor runs once, before the first access to any member, so data and
        /// encoding are ready for every accessor. If Decrypt throws here, the type cannot be
        /// initialized and each later access throws TypeInitializationException.
        /// </summary>
        static StringTable()
        {
            // The array literal builds a new array on each run, so Decrypt reversing it in place
            // touches nothing shared.
            data = Decrypt(new byte[]
            {
                52, 84, 82, 160, 127, 78, 57, 147, 51, 54, 154, 96, 124, 22, 211, 171, 68, 128, 135, 152, 171, 199, 19, 148, 68, 113, 175, 188, 32, 120, 207, 99,
                253, 233, 161, 57, 13, 83, 84, 133, 133, 137, 216, 243, 185, 69, 88, 224, 177, 229, 151, 149, 186, 223, 64, 28, 131, 44, 75, 221, 177, 17, 0, 47,
                50, 49, 141, 254, 173, 243, 233, 53, 19, 255, 45, 76, 84, 106, 228, 44, 160, 208, 50, 166, 7, 170, 141, 68, 191, 70, 60, 0, 231, 242, 233, 195,
                227, 203, 126, 202, 122, 214, 234, 241, 171, 184, 127, 41, 75, 22, 164, 22, 15, 208, 22, 197, 249, 192, 68, 221, 205, 251, 82, 73, 100, 188, 55, 124,
                70, 193, 246, 37, 93, 50, 73, 18, 111, 202, 223, 235, 30, 176, 48, 178, 176, 38, 173, 80, 27, 7, 68, 39, 16, 93, 251, 65, 81, 249, 242, 64,
                90, 26, 93, 118, 168, 48, 79, 79, 154, 29, 3, 101, 147, 165, 145, 63, 200, 230, 164, 36, 91, 66, 51, 179, 19, 253, 46, 169, 147, 88, 113, 247,
                67, 209, 216, 155, 166, 15, 49, 173, 230, 126, 43, 207, 214, 59, 7, 95, 151, 223, 26, 45, 227, 87, 139, 161, 172, 118, 197, 129, 90, 179, 236, 168,
                141, 23, 169, 141, 100, 94, 87, 103, 246, 117, 29, 12, 160, 189, 191, 214, 189, 247, 121, 133, 64, 107, 59, 43, 51, 240, 66, 3, 29, 98, 143, 236,
                161, 104, 1, 42, 61, 66, 44, 109, 228, 205, 102, 163, 176, 193, 51, 60, 119, 155, 191, 79, 97, 110, 20, 157, 124, 189, 6, 167, 199, 183, 41, 179,
                4, 8, 163, 77, 62, 177, 238, 185, 94, 10, 211, 10, 206, 248, 19, 29, 79, 186, 57, 43, 247, 249, 59, 56, 143, 160, 201, 144, 64, 164, 132, 92,
                244, 6, 174, 89, 248, 204, 70, 13, 53, 161, 176, 18, 151, 231, 20, 91, 228, 155, 62, 47, 122, 126, 15, 190, 127, 232, 230, 84, 199, 64, 68, 10,
                73, 201, 62, 196, 28, 104, 39, 97, 153, 107, 192, 194, 223, 143, 3, 65, 40, 47, 8, 251, 192, 217, 213, 48, 101, 141, 213, 84, 21, 36, 215, 124,
                127, 72, 238, 61, 82, 205, 162, 67, 28, 97, 45, 155, 18, 232, 103, 166, 53, 22, 97, 95, 104, 213, 214, 8, 165, 186, 71, 101, 204, 15, 56, 92,
                161, 179, 123, 134, 31, 215, 142, 112, 175, 253, 47, 82, 228, 19, 115, 230, 167, 210, 215, 40, 58, 130, 128, 177, 123, 80, 154, 49, 228, 146, 139, 2,
                179, 106, 133, 176, 248, 128, 79, 13, 181, 186, 97, 186, 43, 111, 42, 50, 230, 224, 115, 35, 32, 9, 225, 105, 66, 66, 26, 218, 213, 69, 57, 53,
                34, 109, 45, 44, 39, 172, 206, 11, 118, 210, 123, 120, 128, 163, 90, 23, 35, 161, 55, 241, 80, 45, 253, 178, 156, 122, 62, 152, 21, 117, 68, 253,
                6, 43, 166, 119, 115, 232, 162, 220, 67, 141, 99, 120, 224, 186, 155, 80, 170, 63, 221, 51, 210, 89, 214, 62, 237, 137, 5, 216, 195, 62, 64, 67,
                223, 207, 130, 216, 124, 98, 126, 137, 166, 237, 19, 97, 199, 243, 46, 59, 5, 44, 50, 18, 23, 198, 230, 96, 58, 34, 202, 111, 178, 101, 217, 179,
                104, 206, 82, 163, 151, 125, 126, 151, 202, 127, 193, 150, 71, 186, 218, 10, 51, 234, 240, 10, 7, 49, 11, 217, 226, 76, 45, 159, 38, 180, 135, 142,
                50, 122, 95, 124, 92, 166, 33, 80, 41, 238, 122, 51, 24, 103, 135, 106, 225, 131, 16, 185, 235, 97, 46, 185, 169, 186, 100, 209, 131, 172, 44, 64,
                53, 106, 240, 147, 158, 124, 201, 191, 162, 199, 150, 126, 223, 105, 201, 207, 191, 93, 121, 64, 91, 221, 71, 170, 151, 33, 72, 199, 5, 28, 95, 179,
                83, 99, 205, 37, 76, 181, 247, 25, 55, 227, 185, 71, 190, 94, 240, 217, 22, 180, 94, 43, 90, 122, 119, 149, 167, 207, 216, 118, 112, 53, 10, 254,
                127, 227, 154, 49, 116, 56, 54, 24, 152, 160, 200, 76, 150, 189, 60, 222, 108, 136, 244, 65, 54, 250, 31, 77, 191, 216, 89, 109, 193, 41, 208, 232,
                65, 218, 129, 84, 202, 187, 182, 245, 204, 35, 66, 248, 115, 236, 232, 244, 223, 211, 50, 185, 35, 122, 190, 70, 29, 133, 45, 131, 139, 171, 137, 28,
                135, 64, 126, 219, 42, 253, 18, 167, 63, 228, 215, 118, 238, 134, 216, 17, 43, 190, 203, 18, 251, 240, 175, 207, 202, 177, 66, 157, 138, 163, 87, 87,
                211, 68, 44, 50, 246, 2, 234, 105, 110, 17, 194, 185, 139, 113, 91, 23, 225, 78, 223, 61, 104, 125, 85, 185, 9, 91, 104, 196, 170, 29, 78, 239,
                39, 107, 28, 202, 124, 50, 189, 25, 255, 24, 104, 83, 251, 5, 173, 57, 48, 181, 233, 83, 66, 163, 214, 22, 107, 105, 106, 167, 27, 38, 123, 141,
                91, 11, 65, 238, 105, 202, 139, 43, 50, 78, 210, 212, 216, 142, 246, 9, 209, 204, 84, 32, 54, 246, 85, 24, 7, 19, 245, 86, 30, 225, 68, 107,
                94, 199, 215, 50, 64, 19, 11, 252, 71, 179, 208, 188, 131, 160, 152, 80, 240, 239, 100, 249, 128, 73, 88, 171, 226, 206, 233, 205, 100, 111, 14, 10,
                39, 143, 229, 131, 229, 78, 89, 103, 87, 216, 45, 200, 4, 8, 42, 227, 116, 10, 98, 103, 136, 33, 244, 201, 70, 87, 131, 161, 145, 193, 30, 154,
                105, 200, 200, 37, 69, 37, 221, 240, 88, 23, 66, 145, 165, 51, 153, 82, 221, 42, 156, 158, 76, 50, 226, 150, 231, 42, 13, 57, 72, 158, 68, 206,
                34, 13, 143, 124, 210, 151, 82, 175, 35, 99, 145, 239, 15, 204, 23, 10, 176, 155, 131, 200, 134, 240, 69, 203, 167, 157, 59, 164, 176, 155, 124, 47,
                153, 77, 236, 254, 143, 206, 228, 99, 174, 4, 60, 115, 106, 206, 82, 81, 50, 132, 136, 96, 240, 218, 222, 67, 81, 77, 248, 241, 122, 60, 249, 19,
                86, 35, 237, 194, 234, 102, 112, 116, 183, 248, 0, 71, 203, 127, 79, 189, 110, 68, 254, 200, 176, 189, 26, 76, 40, 177, 172, 63, 44, 53, 42, 248,
                136, 150, 132, 161, 232, 2, 15, 223, 243, 69, 219, 20, 255, 157, 248, 95, 126, 3, 103, 97, 94, 205, 98, 253, 197, 151, 191, 217, 113, 181, 12, 72,
                118, 193, 234, 142, 103, 227, 190, 177, 105, 96, 98, 33, 122, 180, 220, 17, 47, 58, 255, 98, 32, 186, 24, 122, 50, 43, 221, 33, 145, 125, 194, 117,
                17, 183, 188, 158, 82, 226, 221, 67, 236, 158, 238, 243, 112, 1, 232, 5, 11, 42, 140, 231, 71, 188, 208, 57, 197, 126, 70, 242, 225, 131, 215, 91,
                214, 240, 104, 46, 13, 197, 231, 42, 147, 19, 128, 166, 147, 54, 20, 90, 135, 195, 60, 34, 102, 23, 215, 105, 141, 112, 143, 67, 177, 79, 147, 244,
                138, 234, 156, 144, 5, 190, 64, 138, 99, 151, 106, 195, 122, 226, 126, 144, 63, 54, 37, 25, 197, 69, 106, 28, 192, 243, 250, 116, 84, 90, 2, 49,
                232, 117, 47, 58, 178, 9, 16, 164, 165, 39, 23, 171, 246, 60, 146, 85, 235, 236, 218, 140, 239, 26, 195, 103, 187, 222, 141, 219, 243, 7, 132, 143,
                154, 155, 55, 52, 161, 74, 2, 162, 24, 225, 225, 88, 16, 132, 88, 208, 105, 194, 146, 59, 41, 122, 232, 192, 141, 83, 158, 182, 181, 71, 141, 32,
                30, 189, 123, 123, 124, 77, 215, 208, 224, 112, 8, 81, 24, 227, 22, 74, 84, 56, 130, 128, 106, 233, 37, 215, 61, 142, 29, 15, 231, 146, 225, 207,
                71, 128, 253, 132, 97, 241, 227, 48, 22, 241, 97, 46, 182, 188, 27, 247, 14, 93, 176, 75, 183, 223, 188, 189, 156, 28, 67, 220, 195, 85, 140, 83,
                57, 156, 121, 198, 233, 222, 69, 7, 237, 182, 149, 116, 226, 243, 123, 36, 162, 133, 191, 18, 8, 223, 215, 162, 143, 62, 59, 51, 161, 242, 198, 222,
                80, 111, 104, 42, 7, 91, 196, 19, 213, 17, 17, 147, 121, 18, 255, 253, 173, 200, 149, 61, 29, 237, 20, 0, 200, 9, 79, 187, 136, 221, 190, 211,
                185, 203, 22, 23, 154, 64, 251, 247, 152, 178, 2, 221, 178, 161, 171, 214, 141, 95, 244, 211, 212, 190, 29, 11, 41, 84, 165, 212, 247, 133, 94, 71,
                93, 58, 57, 87, 157, 160, 244, 56, 69
            });
            // Assigned after Decrypt; that order works because Decrypt and CreateDecryptor use
            // Encoding.UTF8 directly, not this field.
            encoding = Encoding.Unicode;
        }

        /// <summary>
        /// Reverses the buffer in place, then decrypts its middle part. For a buffer of N bytes it
        /// passes offset 32 and count N - 81, so the first 32 and last 49 bytes of the reversed
        /// array are not fed to the cipher. N - 81 must be a multiple of the 8-byte Triple DES
        /// block, or TransformFinalBlock throws a CryptographicException.
        /// </summary>
        private static byte[] Decrypt(byte[] cipherText)
        {
            // This must come first, because the offset and count below refer to positions after
            // the reversal.
            Array.Reverse(cipherText);
            // Under the default PKCS7 padding, the returned array has the padding removed, so data
            // ends up shorter than N - 81 bytes.
            return CreateDecryptor().TransformFinalBlock(cipherText, 32, cipherText.Length - 81);
        }

        /// <summary>
        /// Builds a Triple DES decryptor using the provider's default cipher mode and padding. Both
        /// key and IV are reversed before use, so the cipher sees them in the opposite order to how
        /// they are written here.
        /// </summary>
        private static ICryptoTransform CreateDecryptor()
        {
            var des = new TripleDESCryptoServiceProvider();
            // A 24-byte key, which Triple DES accepts; it is reversed below before it reaches the
            // decryptor.
            var key = new byte[24] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 };
            // The IV is the executing assembly's full display name, lower-cased and UTF-8 encoded.
            // Renaming the assembly, or changing its version, culture or public key token, changes
            // these bytes and therefore the decrypted result.
            var iv = Encoding.UTF8.GetBytes(Assembly.GetExecutingAssembly().ToString().ToLower());
            Array.Reverse(key);
            Array.Reverse(iv);
            // The key and IV are used only after both reversals above; swapping this call ahead of
            // them would hand the cipher different bytes.
            return des.CreateDecryptor(key, iv);
        }
    }
}
