/*
 * Defines the wire format for Nexus messages on top of BinaryReader and BinaryWriter. Strings are
 * written as characters ended by a NUL instead of the usual length prefix, so the two string
 * overrides must stay paired. MessageReader.Read maps a handler's parameter type to the matching
 * reader, which is how incoming descriptors decode arguments. MessageWriter.WriteObject picks an
 * encoding from a value's runtime type.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Telterex.Nexus
{
    public class MessageReader : System.IO.BinaryReader
    {
        public MessageReader(byte[] data)
            : base(new System.IO.MemoryStream(data))
        {
           
        }

        /// <summary>
        /// Reads characters until a NUL or the end of the stream, whichever comes first. Only the
        /// first read is outside the try, so an already exhausted stream still throws.
        /// </summary>
        public override string ReadString()
        {
            string builder = String.Empty;

            char c = ReadChar();
            while (c != '\0')
            {
                builder += c;
                try
                {
                    c = ReadChar();
                }
                catch
                {
                    break;
                }
            }

            return builder;
        }

        public System.Array ReadArray(Type t)
        {
            // The layout is a uint32 element count followed by the elements, each read with Read,
            // so arrays of arrays recurse.
            uint iLength = ReadUInt32();

            // Every element takes at least one byte, so the length can never exceed what is left in the message
            if (iLength > BaseStream.Length - BaseStream.Position)
            {
                throw new InvalidDataException("Array length " + iLength + " exceeds the remaining message data");
            }

            Array array = System.Array.CreateInstance(t, new long[]{iLength});
            for (uint i = 0; i < iLength; i++)
            {
                array.SetValue(Read(t), (long)i);
            }
            return array;
        }

        public Color ReadColor()
        {
            // An Int32 in the ARGB layout MessageWriter packs: alpha in the top byte, blue in the
            // lowest.
            return Color.FromArgb(ReadInt32());
        }

        public Image ReadImage()
        {
            uint iWidth = ReadUInt32();
            uint iHeight = ReadUInt32();

            // Computed as a long so large sizes cannot wrap. For example, 65536 by 65536 gives
            // 17179869184 bytes, which the check rejects; a 2 by 3 image needs 24.
            long iPixelBytes = (long)iWidth * iHeight * 4;
            if (iPixelBytes > BaseStream.Length - BaseStream.Position)
            {
                throw new InvalidDataException("Image size " + iWidth + "x" + iHeight + " exceeds the remaining message data");
            }

            Bitmap bmp = new Bitmap((int)iWidth, (int)iHeight, PixelFormat.Format32bppArgb);
            BitmapData bmd = bmp.LockBits(new System.Drawing.Rectangle(0, 0, (int)iWidth, (int)iHeight), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

            int iBytes = (int)iPixelBytes;
            byte[] data = ReadBytes(iBytes);
            // One contiguous copy fills every row because a 32bpp row is width times 4 bytes,
            // already a multiple of four.
            Marshal.Copy(data, 0, bmd.Scan0, iBytes);
            bmp.UnlockBits(bmd);

            return bmp;
        }

        public Telterex.Framework.Vec3 ReadVec3()
        {
            // C# evaluates arguments left to right, so the three floats are consumed in the
            // constructor's parameter order.
            return new Framework.Vec3(ReadSingle(), ReadSingle(), ReadSingle());
        }

        /// <summary>
        /// Types are matched exactly, so byte, double or an enum parameter reaches the throw below.
        /// </summary>
        public object Read(Type t)
        {
            if (t == typeof(bool))
            {
                return ReadBoolean();
            }
            else if (t == typeof(Int16))
            {
                return ReadInt16();
            }
            else if (t == typeof(Int32))
            {
                return ReadInt32();
            }
            else if (t == typeof(Int64))
            {
                return ReadInt64();
            }
            else if (t == typeof(UInt16))
            {
                return ReadUInt16();
            }
            else if (t == typeof(UInt32))
            {
                return ReadUInt32();
            }
            else if (t == typeof(UInt64))
            {
                return ReadUInt64();
            }
            else if (t == typeof(float))
            {
                return ReadSingle();
            }
            else if (t == typeof(string))
            {
                return ReadString();
            }
            else if (t == typeof(Color))
            {
                return ReadColor();
            }
            else if (t == typeof(Image))
            {
                return ReadImage();
            }
            else if (t.IsArray)
            {
                return ReadArray(t.GetElementType());
            }
            else if (t == typeof(Telterex.Framework.Vec3))
            {
                return ReadVec3();
            }

            throw new System.Exception("Can't read type: \"" + t.Name + "\"");
        }

    }

    public class MessageWriter : System.IO.BinaryWriter
    {
        public MessageWriter(MemoryStream stream)
            : base(stream)
        {

        }

        /// <summary>
        /// Replaces BinaryWriter's length-prefixed string with the characters plus the NUL
        /// terminator that ReadString expects; a value containing NUL reads back cut at that
        /// character.
        /// </summary>
        public override void Write(string value)
        {
            Write(value.ToCharArray());
            Write((char)0);
        }

        public void WriteObject(object value)
        {
            // Matched on the exact runtime type, so a null value throws here and unlisted types
            // reach the final throw.
            Type t = value.GetType();
            if(t == typeof(bool))
            {
                Write((bool)value);
            }
            else if (t == typeof(short))
            {
                Write((short)value);
            }
            else if (t == typeof(int))
            {
                Write((int)value);
            }
            else if (t == typeof(long))
            {
                Write((long)value);
            }
            else if (t == typeof(ushort))
            {
                Write((ushort)value);
            }
            else if (t == typeof(uint))
            {
                Write((uint)value);
            }
            else if (t == typeof(ulong))
            {
                Write((ulong)value);
            }
            else if (t == typeof(float))
            {
                Write((float)value);
            }
            else if (t == typeof(string))
            {
                Write((string)value);
            }
            else if(t == typeof(NexusView))
            {
                Write(((NexusView)value).Handle.ToInt32());
            }
            else if (t == typeof(float[]))
            {
                // Elements are written one after another with no element count.
                float[] arr = (value as float[]);
                foreach (float v in arr)
                {
                    Write(v);
                }
            }
            else if (t == typeof(float[,]))
            {
                // foreach over a float[,] runs in row-major order, so a 2 by 3 array writes row 0
                // and then row 1.
                float[,] arr = (value as float[,]);
                foreach (float v in arr)
                {
                    Write(v);
                }
            }
            else if (t == typeof(Color))
            {
                Color colorValue = (Color)value;
                // Packs ARGB so ReadColor's Color.FromArgb restores it. For example, opaque red (A
                // 255, R 255) becomes 0xFFFF0000.
                int siColor = (colorValue.A & 0xFF) << 24
                  | (colorValue.R & 0xFF) << 16
                  | (colorValue.G & 0xFF) << 8
                  | (colorValue.B & 0xFF);
                Write(siColor);
            }
            else if (t == typeof(byte[]))
            {
                // Each element goes through Write(byte), one byte on the wire per element.
                foreach(byte v in (value as byte[]))
                {
                    Write(v);
                }
            }
            else
            {
                throw new System.Exception("Can't write type!");
            }
        }
        
        
    }
}
