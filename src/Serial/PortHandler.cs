using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.Management;
using System.Threading;
using DUCX.Model;
using DUCX.Constants;
using DUCX.Events;
using System.Windows.Forms;

namespace DUCX.Serial
{
	/// <summary>
	/// Owns one serial port and two threads. Send queues outgoing bytes, and the receiver turns
	/// framed bytes into MESSAGE_RECEIVED_FROM_DEVICE events.
	/// </summary>
	public class PortHandler
	{
		public const int VCP_MAX_PACKET_SIZE = 64;
		public const int MAX_MSG_SIZE =300;
		//
		// COM port handling
		//
		private Queue<Byte[]> m_transmitQueue;
		private SerialPort m_sp;
		private SyncEvents m_syncEvents;
		private Thread m_receiver;
		private Thread m_transmitter;
		private volatile Boolean m_stop;
		private DUCX.Model.StateMachine prvStateMachine = null;
		
		public PortHandler (DUCX.Model.StateMachine _stateMachine, String _portname)
		{
			prvStateMachine = _stateMachine;
			m_stop = false;
			m_transmitQueue = new Queue<byte[]> ();
			m_syncEvents = new SyncEvents ();
			// If the port fails to open, m_sp stays null and the receiver loop exits at once.
			open (_portname);
			m_receiver = new Thread (receiver);
			m_transmitter = new Thread (transmitter);
		}

		public void Start ()
		{
			m_receiver.Start ();
			m_transmitter.Start ();
		}

		/// <summary>
		/// The exit event wakes the transmitter. The receiver notices m_stop within the 500 ms read
		/// timeout. Both threads are joined before the port is closed.
		/// </summary>
		public void Stop ()
		{
			m_stop = true;
			m_syncEvents.ExitThreadEvent.Set ();
			m_receiver.Join ();
			m_transmitter.Join ();
			close ();
		}

		public Boolean isOpen ()
		{
			if (null != m_sp) {
				return m_sp.IsOpen;
			} else {
				return false;
			}
		}

		public void Send (byte[] msg)
		{
			String logline = "";

			for (int cc = 0; cc < msg.Length; cc++) {
				logline += msg [cc].ToString ("X2");
			}
			logline += "\r\n";

			lock (m_transmitQueue) {
				m_transmitQueue.Enqueue (msg);
				m_syncEvents.NewItemEvent.Set ();
			}
		}


		private void open(string _com)
		{	
			m_sp = new SerialPort();
			m_sp.PortName = _com;
			m_sp.BaudRate = 9600;
			m_sp.DataBits = 8;
			m_sp.Parity = Parity.None;
			m_sp.StopBits = StopBits.One;
			m_sp.Handshake = Handshake.None;
			// This bounds each Read so the receiver loop can re-check m_stop.
			m_sp.ReadTimeout = 500;
			try
			{
				m_sp.Open();
			}
			catch(Exception)
			{
				m_sp = null;
			}
		}

		private void close()
		{
			if(null != m_sp)
			{
				try
				{
					m_sp.Close();
				}
				catch(System.IO.IOException)
				{
				}
			}
			m_sp = null;
		}

		private void receiver ()
		{
			Byte[] transitbuffer = new byte[MAX_MSG_SIZE];
			Byte[] msgbuffer = new byte[MAX_MSG_SIZE];
			Int32 cc = 0;
			Int32 dd;
			int len = 0;
			Int32 msglen = 0;

			while (!m_stop && null!=m_sp) {
				try {
					len = m_sp.Read (transitbuffer, 0, MAX_MSG_SIZE);
					for (dd = 0; dd < len; dd++) {
						byte test = transitbuffer [dd];
						// Frame: byte 0 is start code 1, bytes 2 and 3 give a little-endian
						// payload length, and total length is 8 + length + 2. Bytes 0x10,0x00 give
						// length 16 and a 26-byte packet. The longest payload that fits is 290.
						if (cc == 0) {			// at the start of the packet we need a start code of 1
							if (test == 1) {
								msgbuffer [cc++] = test;
							}
						} else {
							msgbuffer [cc++] = test;
						}
						if (cc == 4) {
							msglen = (msgbuffer [3] << 8) & 0xFF00 | msgbuffer [2];
							if ((8 + msglen + 2) > MAX_MSG_SIZE) { // packet cannot fit, discard and resynchronise
								msglen = 0;
								cc = 0;
								// The counter is reset, so the next byte must again be a start
								// code.
								continue;
							}
						}
						if (cc >= (8 + msglen + 2)) { // complete packet received
							byte[] msg = new byte[cc];
							for (int aa = 0; aa < cc; aa++) {
								msg [aa] = msgbuffer [aa];
							}
							ProcessMsg (msg);
							msgbuffer = new byte[MAX_MSG_SIZE];
							msglen = 0;
							cc = 0;
						}
					}
				} catch (System.TimeoutException) {
					// A gap of 500 ms inside a packet discards the partial packet.
					cc = 0;
				} catch (Exception) {
					// we might get here if the port has been closed under
					// our feet because a device has been unplugged. In that
					// case stop this thread.
					m_stop = true;
				}
			}
		}


		private void transmitter ()
		{
			ArrayList list;
			Byte[] msgbuffer;

			while (!m_stop) {
				int index = WaitHandle.WaitAny (m_syncEvents.EventArray);

				if (index == 1)	// ExitThreadEvent
				{
					break;
				}

				// Copy all messages in queue into local array
				// ultra short lock time.
				list = new ArrayList ();

				// The queue is drained under the lock, so Send is not blocked during slow serial
				// writes.
				lock (m_transmitQueue)
				{
					while (m_transmitQueue.Count > 0)
					{
						msgbuffer = m_transmitQueue.Dequeue ();
						list.Add (msgbuffer);
					}
				}
				// Actual serial write takes place here.
				try
				{
					foreach (object o in list)
					{
						msgbuffer = (byte[])o;
						int cc = 0;
						//
						// Break into chunks no more than MAX_PACKET_SIZE
						//
						while (cc < msgbuffer.Length - VCP_MAX_PACKET_SIZE)
						{
							m_sp.Write(msgbuffer, cc, VCP_MAX_PACKET_SIZE);
							cc += VCP_MAX_PACKET_SIZE;
							Thread.Sleep(10);
						}
						m_sp.Write(msgbuffer, cc, msgbuffer.Length - cc);
					}
				}
				catch (Exception)
				{
					// we might get here if the port has been closed under
					// our feet because a device has been unplugged. In that
					// case stop this thread.
					m_stop = true;
				}
			}
		}
	
		private void ProcessMsg (byte[] _msg)
		{
			prvStateMachine.QueueEvent (new EventItem (eEVENT_ID.MESSAGE_RECEIVED_FROM_DEVICE,_msg));
		}
	}
}
