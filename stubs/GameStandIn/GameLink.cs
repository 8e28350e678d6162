// Stands in for the game's end of 005's protocol: frames of [ushort length][payload], read and written with
// 005's own MessageReader/MessageWriter. CreateClient is answered with the named mode's message table (or
// CreateModeFailed), DestroyClient drops the mode, every other frame goes to the mode of its client id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telterex.Nexus;

namespace GameStandIn
{
	class GameLink
	{
		/// <summary>The modes this game knows, by class name (= the tool's mode class name).</summary>
		static readonly Dictionary<string, Type> s_Modes = typeof(GameMode).Assembly.GetTypes()
			.Where(t => t.IsSubclassOf(typeof(GameMode)) && !t.IsAbstract).ToDictionary(t => t.Name);

		readonly Stream m_Stream;
		readonly Dictionary<ushort, GameMode> m_Clients = new Dictionary<ushort, GameMode>();

		public GameLink(Stream stream)
		{
			m_Stream = stream;
		}

		public void Run()
		{
			BinaryReader reader = new BinaryReader(m_Stream);
			while (true)
			{
				byte[] frame;
				try
				{
					ushort length = reader.ReadUInt16();
					frame = reader.ReadBytes(length);
					if (frame.Length < length)
						return;
				}
				catch (IOException)
				{
					return;
				}
				Dispatch(new MessageReader(frame));
			}
		}

		void Dispatch(MessageReader message)
		{
			ushort first = message.ReadUInt16();
			GameMode mode;
			if (first == (ushort)NexusFramework.EBuiltInMessageType.CreateClient)
			{
				Create(message.ReadUInt16(), message.ReadString());
			}
			else if (first == (ushort)NexusFramework.EBuiltInMessageType.DestroyClient)
			{
				ushort id = message.ReadUInt16();
				Program.Log("client " + id + ": destroyed");
				m_Clients.Remove(id);
			}
			else if (m_Clients.TryGetValue(first, out mode))
			{
				mode.Recieve(message);
			}
			else
			{
				Program.Log("client " + first + ": unknown, message dropped");
			}
		}

		void Create(ushort id, string name)
		{
			Type type;
			if (!s_Modes.TryGetValue(name, out type))
			{
				Program.Log("client " + id + ": mode " + name + " refused");
				Send(id, writer =>
				{
					writer.Write((ushort)NexusFramework.EBuiltInMessageType.CreateModeFailed);
					writer.Write("The game has no mode " + name + ".");
				});
				return;
			}

			GameMode mode = (GameMode)Activator.CreateInstance(type);
			mode.Attach(this, id);
			m_Clients[id] = mode;
			Program.Log("client " + id + ": created " + name + ", table of " + mode.Table.Length + " messages");
			Send(id, writer =>
			{
				writer.Write((ushort)mode.Table.Length);
				foreach (string[] entry in mode.Table)
				{
					writer.Write(entry[0]);
					writer.Write((byte)(entry.Length - 1));
					for (int i = 1; i < entry.Length; i++)
						writer.Write(entry[i]);
				}
			});
		}

		/// <summary>Writes one frame: the client id, then what body writes.</summary>
		public void Send(ushort id, Action<MessageWriter> body)
		{
			MemoryStream buffer = new MemoryStream();
			MessageWriter writer = new MessageWriter(buffer);
			writer.Write(id);
			body(writer);
			writer.Flush();
			byte[] payload = buffer.ToArray();

			BinaryWriter frame = new BinaryWriter(m_Stream);
			frame.Write((ushort)payload.Length);
			frame.Write(payload);
			frame.Flush();
		}
	}
}
