using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>
	/// A TCP link to a peer that listens at Target. OpenConnection retries every half second until
	/// the peer listens; ConnectionEstablished and ConnectionLost are raised on the thread of
	/// InvokeTarget. A send or receive while not connected is dropped.
	/// </summary>
	public class SocketConnection
	{
		private const int RetryInterval = 500;

		private readonly object m_Lock = new object();
		private readonly IPEndPoint m_Target;
		private Socket m_Socket;
		private bool m_bOpen;
		private volatile bool m_bConnected;
		private int m_iGeneration;
		private SocketAsyncEventArgs m_WatchedRecieve;

		private static readonly MethodInfo s_OnCompleted = typeof(SocketAsyncEventArgs).GetMethod("OnCompleted", BindingFlags.Instance | BindingFlags.NonPublic);

		public event EventHandler ConnectionEstablished;
		public event EventHandler ConnectionLost;

		public SocketConnection(Control invokeTarget, IPEndPoint target)
		{
			InvokeTarget = invokeTarget;
			m_Target = target;
			OnConnectionLostDelegate = new MethodInvoker(OnConnectionLost);
		}

		public Control InvokeTarget { get; set; }

		public bool Connected
		{
			get { return m_bConnected; }
		}

		/// <summary>
		/// Parameterless; marks the link lost, closes the socket and raises ConnectionLost. Ignored
		/// once the link was closed or reset on purpose.
		/// </summary>
		protected Delegate OnConnectionLostDelegate { get; private set; }

		/// <summary>
		/// Starts connecting in the background. Does nothing while the link is already open or
		/// connecting (also after ResetConnection).
		/// </summary>
		public void OpenConnection()
		{
			int generation;
			lock (m_Lock)
			{
				if (m_bOpen)
				{
					return;
				}
				m_bOpen = true;
				generation = ++m_iGeneration;
			}
			Connect(generation);
		}

		/// <summary>
		/// Stops connecting and closes the socket. Raises nothing; may be called any number of times.
		/// </summary>
		public void CloseConnection()
		{
			lock (m_Lock)
			{
				m_bOpen = false;
				++m_iGeneration;
				DropSocket();
			}
		}

		/// <summary>
		/// Closes the socket and connects again, after the retry interval.
		/// </summary>
		public void ResetConnection()
		{
			int generation;
			lock (m_Lock)
			{
				m_bOpen = true;
				generation = ++m_iGeneration;
				DropSocket();
			}
			RetryLater(generation);
		}

		protected bool SendAsync(SocketAsyncEventArgs e)
		{
			Socket socket = m_Socket;
			if (!m_bConnected || socket == null)
			{
				return false;
			}
			try
			{
				return socket.SendAsync(e);
			}
			catch (ObjectDisposedException)
			{
				return false;
			}
		}

		/// <summary>
		/// Queues a receive. One that completes at once still reaches the Completed handlers, on a
		/// pool thread as an asynchronous one would. A receive error on the current socket counts as
		/// a lost link.
		/// </summary>
		protected bool RecieveAsync(SocketAsyncEventArgs e)
		{
			Socket socket = m_Socket;
			if (!m_bConnected || socket == null)
			{
				return false;
			}
			if (m_WatchedRecieve != e)
			{
				m_WatchedRecieve = e;
				e.Completed += OnRecieveCompleted;
			}
			e.UserToken = socket;
			try
			{
				if (!socket.ReceiveAsync(e))
				{
					ThreadPool.QueueUserWorkItem(state => s_OnCompleted.Invoke(e, new object[] { e }));
				}
				return true;
			}
			catch (ObjectDisposedException)
			{
				return false;
			}
		}

		protected bool SafeInvoke(Delegate d)
		{
			return SafeInvoke(d, new object[0]);
		}

		protected bool SafeInvoke(Delegate d, params object[] args)
		{
			Control target = InvokeTarget;
			if (target != null)
			{
				try
				{
					target.Invoke(d, args);
					return true;
				}
				catch (ObjectDisposedException e)
				{
					ErrorHandling.Error(e, ErrorLevel.Message);
				}
				catch (InvalidOperationException e)
				{
					ErrorHandling.Error(e, "An invoke target was assigned before its window handle had been created.\nDo not assign a control as an invoke target in that controls constructor!", ErrorLevel.Error);
				}
			}

			return false;
		}

		private void Connect(int generation)
		{
			Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			socket.NoDelay = true;
			try
			{
				socket.BeginConnect(m_Target, result => OnConnectDone(result, socket, generation), null);
			}
			catch (SocketException)
			{
				socket.Close();
				RetryLater(generation);
			}
		}

		private void OnConnectDone(IAsyncResult result, Socket socket, int generation)
		{
			try
			{
				socket.EndConnect(result);
			}
			catch (Exception)
			{
				socket.Close();
				RetryLater(generation);
				return;
			}

			lock (m_Lock)
			{
				if (generation != m_iGeneration)
				{
					socket.Close();
					return;
				}
				m_Socket = socket;
				m_bConnected = true;
			}

			SafeInvoke(new MethodInvoker(delegate
			{
				if (generation == m_iGeneration && ConnectionEstablished != null)
				{
					ConnectionEstablished(this, EventArgs.Empty);
				}
			}));
		}

		private void RetryLater(int generation)
		{
			Task.Delay(RetryInterval).ContinueWith(task =>
			{
				if (generation == m_iGeneration)
				{
					Connect(generation);
				}
			});
		}

		private void OnRecieveCompleted(object sender, SocketAsyncEventArgs e)
		{
			if (e.SocketError != SocketError.Success && e.UserToken == m_Socket && m_bConnected)
			{
				SafeInvoke(OnConnectionLostDelegate);
			}
		}

		private void OnConnectionLost()
		{
			lock (m_Lock)
			{
				if (!m_bOpen || !m_bConnected)
				{
					return;
				}
				DropSocket();
			}

			if (ConnectionLost != null)
			{
				ConnectionLost(this, EventArgs.Empty);
			}
		}

		private void DropSocket()
		{
			m_bConnected = false;
			if (m_Socket != null)
			{
				m_Socket.Close();
				m_Socket = null;
			}
		}
	}
}
