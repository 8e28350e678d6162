// Stands in for one mode's game side: the messages the game lets the tool send to it (its table, sent in
// answer to CreateClient) and its answers to them. To add a mode, add one file in Modes/ with a class derived
// from GameMode and named like the tool's mode class; GameLink finds it by reflection.
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Telterex.Framework;
using Telterex.Nexus;

namespace GameStandIn
{
	abstract class GameMode
	{
		GameLink m_Link;

		public ushort ID { get; private set; }

		/// <summary>
		/// One entry per message the tool may send, in index order: the message name, then its argument type
		/// names as 005's type providers know them (bool int uint float word dword string HWND Color
		/// FGXVector2/3/4 "float buffer" FGXMatrixRow; the last two take the rest of the message).
		/// </summary>
		public abstract string[][] Table { get; }

		/// <summary>A message from the tool, its arguments read by the types the table declares.</summary>
		protected abstract void OnMessage(string name, object[] args);

		public void Attach(GameLink link, ushort id)
		{
			m_Link = link;
			ID = id;
		}

		public void Recieve(MessageReader message)
		{
			string[] entry = Table[message.ReadUInt16()];
			object[] args = entry.Skip(1).Select(type => ReadArg(message, type)).ToArray();
			Program.Log("client " + ID + ": got " + entry[0] + "(" + Format(args) + ")");
			OnMessage(entry[0], args);
		}

		/// <summary>
		/// Calls the tool's handler named handler with args. For a utility, handler is the utility's class name
		/// and the first argument its message name. Arrays go with a uint count, Vec3 as three floats, a Bitmap
		/// as width, height and 32-bit ARGB pixels.
		/// </summary>
		protected void Send(string handler, params object[] args)
		{
			Program.Log("client " + ID + ": sent " + handler + "(" + Format(args) + ")");
			m_Link.Send(ID, writer =>
			{
				writer.Write(handler);
				foreach (object arg in args)
					WriteArg(writer, arg);
			});
		}

		static object ReadArg(MessageReader message, string type)
		{
			switch (type)
			{
				case "bool": return message.ReadBoolean();
				case "int": case "HWND": return message.ReadInt32();
				case "uint": case "dword": return message.ReadUInt32();
				case "word": return message.ReadUInt16();
				case "float": return message.ReadSingle();
				case "string": return message.ReadString();
				case "Color": return message.ReadColor();
				case "FGXVector2": return ReadFloats(message, 2);
				case "FGXVector3": return ReadFloats(message, 3);
				case "FGXVector4": return ReadFloats(message, 4);
				case "float buffer": case "FGXMatrixRow": return ReadFloats(message, (int)(message.BaseStream.Length - message.BaseStream.Position) / 4);
			}
			throw new NotSupportedException("Can't read type " + type);
		}

		static float[] ReadFloats(MessageReader message, int count)
		{
			float[] values = new float[count];
			for (int i = 0; i < count; i++)
				values[i] = message.ReadSingle();
			return values;
		}

		static void WriteArg(MessageWriter writer, object value)
		{
			if (value is Array array)
			{
				writer.Write((uint)array.Length);
				foreach (object item in array)
					WriteArg(writer, item);
			}
			else if (value is Vec3 vector)
			{
				writer.Write(vector.X);
				writer.Write(vector.Y);
				writer.Write(vector.Z);
			}
			else if (value is Bitmap image)
			{
				writer.Write((uint)image.Width);
				writer.Write((uint)image.Height);
				for (int y = 0; y < image.Height; y++)
					for (int x = 0; x < image.Width; x++)
						writer.Write(image.GetPixel(x, y).ToArgb());
			}
			else
			{
				writer.WriteObject(value);
			}
		}

		static string Format(object[] args)
		{
			return string.Join(", ", args.Select(arg => arg is Array array ? "[" + Format(array.Cast<object>().ToArray()) + "]" : Convert.ToString(arg, CultureInfo.InvariantCulture)));
		}
	}
}
