/*
 * Runs a serial-link conversation with a device on one worker thread that takes queued events in
 * order and sends each to a handler chosen by the current connection state. Callers post events
 * with QueueEvent. The worker drains the queue and handles shutdown and the two XML file events
 * directly. Every other event goes to the COMM_DISCONNECTED, COMM_CONNECTED or PINGING_DEVICE
 * handler. Reading the configuration, writing it and firmware upgrade are multi-step exchanges:
 * each step sends one encoded message and records the next step, and the handling of the device's
 * reply queues the event that runs it. A read, a write or a firmware step runs only after a fresh
 * status ping has been answered; the event that asked for it is parked and then replayed.
 */
using System;
using DUCX.Constants;
using DUCX.Configuration;
using DUCX.Serial;
using DUCX.Forms;
using DUCX.Proxies;
using DUCX.Events;
using DUCX.XTP;
using DUCX.Message;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using DUCX.Persistence;

namespace DUCX.Model
{
    /// <summary>
    /// The worker thread ends once a SHUTDOWN event has set Shutdown, or when the wait in
    /// EventConsumer returns index 1; Running then reads false. The queue is the only state this
    /// class guards with a lock.
    /// </summary>
    public class StateMachine
    {
        private cConfiguration prvConfig = new cConfiguration();
        /// <summary>
        /// Index of the next data routing entry to request during a read. ActionReadFromDevice
        /// resets it, and it counts up to prvConfig.NoEntries.
        /// </summary>
        private int prvDataRoutingReqCount = 0;
        /// <summary>
        /// Index of the next data routing text to request during a read. It counts up to
        /// prvConfig.NoEntries, and ActionReadFromDevice resets it.
        /// </summary>
        private int prvDataRoutingTextReqCount = 0;
        /// <summary>
        /// Index of the next data routing entry to send during a write. ActionWriteToDevice resets
        /// it to 0 before the first step.
        /// </summary>
        private int prvDataRoutingSendCount = 0;
        /// <summary>
        /// Index of the next data routing text to send. The text step sets it back to 0 when it
        /// finishes, so the next write starts again at entry 0.
        /// </summary>
        private int prvDataRoutingTextSendCount = 0;
        /// <summary>
        /// True once the entry-count message of a write has gone out, so the following SEND_MESSAGE
        /// calls send single entries. It is cleared whenever the data routing step is left.
        /// </summary>
        private bool prvSentDRT_NoEntries = false;
        /// <summary>
        /// Read-side partner of prvSentDRT_NoEntries: true after the first
        /// GET_DATA_ROUTING_REQUEST, so later REQ_MESSAGE calls ask for one entry each.
        /// </summary>
        private bool prvRequestDRT_NoEntries = false;
        /// <summary>
        /// Step the read runs on the next REQ_MESSAGE. Once it is REQUEST_DATA_COMPLETE, the
        /// response handlers stop queuing requests.
        /// </summary>
        private eSTATE_ID prvCurrentReqMessageState = eSTATE_ID.REQUEST_DATA_ROUTING;
        /// <summary>
        /// Step the write or firmware sequence runs on the next SEND_MESSAGE. Once it is
        /// SEND_DATA_COMPLETE, acknowledgements from the device queue nothing more.
        /// </summary>
        private eSTATE_ID prvSendMessageState = eSTATE_ID.SEND_DATA_ROUTING;
        /// <summary>
        /// Total and done counts passed to SetWriteProgress. During firmware transfer they are
        /// reused as the packet total and the index of the next packet.
        /// </summary>
        private int prvTotalMessageCount = 0;
        private int prvSentMessageCount = 0;
        /// <summary>
        /// Entry offsets into the IP address table for the write and the read. Each is set back to
        /// 0 when its table step reaches IP_MAX_ENTRIES.
        /// </summary>
        private ushort prvIPtableSendCount = 0;
        private ushort prvIPtableReqCount = 0;
        /// <summary>
        /// Whole firmware file as given to ActionFirmwareUpgrade. The half for the bank being
        /// upgraded is copied out of it when the device's DFU init request arrives.
        /// </summary>
        private byte[] prvMasterFirmwareImage = null;
        /// <summary>
        /// Bank half plus padding that is actually transferred in DFU_UPGRADE_DATA packets. The CRC
        /// is computed over this array.
        /// </summary>
        private byte[] prvNewFirmwareImage = null;
        /// <summary>
        /// CRC of prvNewFirmwareImage from calcLongCRC; its first two bytes go out in the verify
        /// request.
        /// </summary>
        private byte[] prvNewFirmwareCRC = null;
        /// <summary>
        /// False until the first firmware data step runs; that step then loads the packet total and
        /// zeroes the packet index.
        /// </summary>
        private bool prvDFUsentEntries = false;
        /// <summary>
        /// Transfer parameters from the device's DFU init reply: banks, sizes, packet count and the
        /// Initialised handshake flag.
        /// </summary>
        private DFUconfig prvDFUconfig = new DFUconfig();
        /// <summary>
        /// During a write the last chunk shrinks this to the entries left, and the end of the IP
        /// table step sets it back to 50. The message total at the start of a write divides by it.
        /// </summary>
        private ushort prvIPtableMsgSize = 50; // IP Address Table can send 50 messages at a time
        /// <summary>
        /// Candidate port list of the current scan. It is kept so that a timeout can call
        /// ActionConnect again with the same list and its ConnectAttempted flags.
        /// </summary>
        private List<SerialPortBean> prvSerialPorts = null;
        /// <summary>
        /// Position in prvSerialPorts of the port being tried or in use. Timeout messages use it to
        /// name the port, and a ping answer uses it to record which port responded.
        /// </summary>
        private int prvCurrentPortIndex = 0;

        /// <summary>
        /// Name of the port opened most recently. Pings and the status resend after a device reset
        /// are addressed to it.
        /// </summary>
        private string prvLastPort;

        private MainFormProxy prvParentProxy = null;
        /// <summary>
        /// Selects which per-state handler HandleEvent calls for events that are not global.
        /// </summary>
        private eSTATE_ID prvCurrentState = eSTATE_ID.COMM_DISCONNECTED;
        /// <summary>
        /// Event held back while a ping is outstanding, with the state and data to restore. The
        /// connected handler always stores COMM_CONNECTED here.
        /// </summary>
        private eSTATE_ID prvPreviousState;
        private eEVENT_ID prvPreviousEvent;
        private object prvPreviousEventData;

        PortHandler prvPortHandler;
        /// <summary>
        /// Set by a ping answer and cleared by the one guarded action it lets through, so every
        /// read, write or firmware step costs one ping.
        /// </summary>
        private bool prvPinged = false;

        Thread prvThread = null;
        /// <summary>
        /// Shared between caller threads and the worker; every access goes through the SyncRoot
        /// lock.
        /// </summary>
        Queue<EventItem> prvEventQueue = new Queue<EventItem>();
        /// <summary>
        /// Wait handles for the worker. QueueEvent sets NewItemEvent, and a signal at index 1 of
        /// EventArray ends the event loop.
        /// </summary>
        SyncEvents prvSyncEvents = new SyncEvents();

        private bool prvRunning = false;
        private bool prvShutdown = false;

        System.Collections.Hashtable prvListOfConfigs = new System.Collections.Hashtable();

        /**************************************************************************/
        // State Machine
        /**************************************************************************/
        public StateMachine(MainForm _parent)
        {
            // The proxy is created before the thread starts because every handler reaches the form
            // through it. Running is set only after launchStateMachine returns, and HandleEvent
            // drops any event it sees while Running is false.
            prvParentProxy = new MainFormProxy(_parent);
            launchStateMachine();
            Running = true;
        }

        private void launchStateMachine()
        {
            try
            {
                // The worker runs EventConsumer for the life of the object.
                prvThread = new Thread(new ThreadStart(EventConsumer));

                prvThread.Name = "State Machine Event Consumer";

                prvThread.Start();
            }
            catch (Exception ex)
            {
                // A failure to create or start the thread is shown and not rethrown, so the
                // constructor still completes.
                MainFormProxy.ShowError("DUCX has experienced an unhandled exception:\n\n" + ex.ToString());
            }
        }

        /// <summary>
        /// Callable from any thread. Returns true once the item is queued, and false only when an
        /// exception was caught and shown.
        /// </summary>
        public bool QueueEvent(EventItem _eventItem)
        {
            bool success = false;

            try
            {
                // The same lock guards the drain in EventConsumer. Enqueueing and setting the
                // wake-up inside it keeps the worker from taking the batch between the two steps.
                lock (((System.Collections.ICollection)prvEventQueue).SyncRoot)
                {
                    prvEventQueue.Enqueue(_eventItem);
                    prvSyncEvents.NewItemEvent.Set();                
                }

                success = true;
            }
            catch (Exception ex)
            {
                MainFormProxy.ShowError("DUCX has experienced an unhandled exception:\n\n" + ex.ToString());
            }

            return success;
        }

        /// <summary>
        /// Worker loop. Each wake-up takes the whole queue at once and handles the items in arrival
        /// order.
        /// </summary>
        private void EventConsumer()
        {
            // Must clone queue so that locking isn't required when processing list entries
            List<EventItem> lst;

            // Event Processing loop
            while ((Shutdown == false) && (WaitHandle.WaitAny(prvSyncEvents.EventArray) != 1))
            {
                // The loop condition tests Shutdown before it waits, so once a SHUTDOWN event has
                // been handled the loop exits without blocking again. A WaitAny result of 1 also
                // ends the loop, and any other index drains the queue.
                try
                {
                    lst = new List<EventItem>();

                    // Lock the queue and clone it
                    lock (((System.Collections.ICollection)prvEventQueue).SyncRoot)
                    {
                        // Everything queued so far moves to the local list under the lock. Events
                        // queued while this batch runs, including those the handlers queue
                        // themselves, wait for a later pass and depend on the set in QueueEvent to
                        // wake it.
                        while (prvEventQueue.Count > 0)
                        {
                            lst.Add(prvEventQueue.Dequeue());
                        }
                    }

                    // Queue unlocked, continue processing clone contents
                    foreach (EventItem li in lst)
                    {
                        // Handlers run outside the lock, so callers on other threads can keep
                        // queuing during a slow step such as the one-second sleep after a device
                        // reset. HandleEvent catches its own exceptions, so a failing item does
                        // not stop the rest of the batch.
                        HandleEvent(li);
                    }

                    // clean it out for next time around
                    lst.Clear();
                }
                catch (Exception ex)
                {
                    // The error is shown and the loop goes back to waiting; pending events stay
                    // queued.
                    MainFormProxy.ShowError("DUCX has experienced an unhandled exception:\n\n" + ex.ToString());
                }
            }

            // Running turns false only after the loop has ended, for either exit reason.
            Running = false;
        }

        /// <summary>
        /// Dispatches one event: first the global events, then the handler for the current state.
        /// </summary>
        private void HandleEvent(EventItem _item)
        {
            bool global_event = false;

            // After shutdown, or before the constructor has set Running, items are dropped without
            // any message.
            if (Shutdown || (Running == false)) return;

            try
            {
                // SHUTDOWN and the two XML file events act the same in every state. The per-state
                // handlers run only when none of these three matched.
                switch (_item.Id)
                {
                    case eEVENT_ID.SHUTDOWN:
                        {
                            // After this, Shutdown is true, so the remaining items of the batch
                            // are dropped by the check at the top.
                            ActionShutdown();
                            global_event = true;
                            break;
                        }
                    case eEVENT_ID.XML_FILE_READ:
                        {
                            // Data must be a string path; null or empty opens the file dialog
                            // instead of reading a file.
                            ActionOpenConfiguration((string)_item.Data);
                            global_event = true;
                            break;
                        }
                    case eEVENT_ID.XML_FILE_WRITE:
                        {
                            // Data must be an object array holding the path at index 0 and the
                            // cConfiguration at index 1.
                            ActionSaveXmlFile((Object[])_item.Data);
                            global_event = true;
                            break;
                        }

                }

                if (global_event == false)
                {
                    // States other than these three, such as SHUTDOWN or the sequence step ids,
                    // have no handler, so their events are dropped.
                    switch (CurrentState)
                    {
                        case eSTATE_ID.COMM_DISCONNECTED:
                            {
                                HandleStateCommDisconnected(_item);
                                break;
                            }
                        case eSTATE_ID.COMM_CONNECTED:
                            {
                                HandleStateCommConnected(_item);
                                break;
                            }
                        case eSTATE_ID.PINGING_DEVICE:
                            {
                                HandleStatePingDevice(_item);
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                MainFormProxy.ShowError("DUCX has experienced an unhandled exception:\n\n" + ex.ToString());
            }
        }

        /// <summary>
        /// Handles events while no device link is established; only connect requests and timeouts
        /// change anything.
        /// </summary>
        private void HandleStateCommDisconnected(EventItem _item)
        {
            switch (_item.Id)
            {
                case eEVENT_ID.SHUTDOWN:
                case eEVENT_ID.INITIALISE:
                case eEVENT_ID.DISCONNECT:
                case eEVENT_ID.LOAD_CONFIG:
                case eEVENT_ID.READ_FROM_DEVICE:
                case eEVENT_ID.XML_FILE_READ:
                case eEVENT_ID.XML_FILE_WRITE:
                    {
                        // These events are only reported on the status bar in this state.
                        MainFormProxy.SetStatusbarMessage("Event: " + _item.Id + " ignored.");
                        break;
                    }
                case eEVENT_ID.WRITE_TO_DEVICE:
                case eEVENT_ID.FIRMWARE_UPGRADE:
                case eEVENT_ID.FIRMWARE_UPGRADE_CANCEL:
                    {
                        // Writes and firmware steps need a link, so the user is told, and the
                        // proxy's CheckComPorts is called instead.
                        MainFormProxy.ShowInfo("Device Not Connected.\nWill attempt to re-connect");
                        MainFormProxy.CheckComPorts();
                        break;
                    }
                case eEVENT_ID.TOGGLE_CONNECTION:
                case eEVENT_ID.CONNECT:
                    {
                        // Data must be the candidate port list. If a port handler is still set,
                        // ActionConnect closes it instead of scanning.
                        ActionConnect((List<SerialPortBean>)_item.Data);
                        break;
                    }
                case eEVENT_ID.CONNECTION_TIMED_OUT:
                    {
                        // A timeout counts the current port as failed. Its handler is stopped and
                        // cleared so ActionConnect's null check passes, and the scan resumes over
                        // prvSerialPorts, skipping every port already flagged ConnectAttempted.
                        // Example: with ports A and B, A opens but its ping is not answered, so
                        // the scan opens B next.
                        MainFormProxy.ShowConnectionState(false);
                        MainFormProxy.SetStatusbarMessage("Disconnected");
                        CurrentState = eSTATE_ID.COMM_DISCONNECTED;
                        // prvCurrentPortIndex still points at the port ActionConnect opened, so
                        // the message names the port that timed out.
                        MainFormProxy.SetStatusbarMessage("Serial port " + prvSerialPorts[prvCurrentPortIndex].Port + " timed out.");
                        if (SerialPort != null)
                        {
                            // Stop Serial Port, clean-out port handler.
                            SerialPort.Stop();
                            SerialPort = null;
                        }

                        ActionConnect(prvSerialPorts);

                        break;
                    }
                case eEVENT_ID.PING_DEVICE:
                    {
                        // A ping needs an open link; the user is told and the proxy's
                        // CheckComPorts is called.
                        MainFormProxy.ShowInfo("Device Not Connected.\nWill attempt to re-connect");
                        MainFormProxy.CheckComPorts();
                        break;
                    }
            }
        }

        /// <summary>
        /// Handles events while a port is open; device replies and sequence steps are processed
        /// only here.
        /// </summary>
        private void HandleStateCommConnected(EventItem _item)
        {
            switch (_item.Id)
            {
                case eEVENT_ID.SHUTDOWN:
                case eEVENT_ID.INITIALISE:
                case eEVENT_ID.CONNECT:
                case eEVENT_ID.LOAD_CONFIG:
                case eEVENT_ID.XML_FILE_READ:
                case eEVENT_ID.XML_FILE_WRITE:
                    {
                        MainFormProxy.SetStatusbarMessage("Event: " + _item.Id + " ignored.");
                        break;
                    }
                case eEVENT_ID.REQ_MESSAGE:
                    {
                        // Each REQ_MESSAGE sends one read request; the matching reply queues the
                        // next.
                        ActionReqMessage();
                        break;
                    }
                case eEVENT_ID.SEND_MESSAGE:
                    {
                        // Each SEND_MESSAGE sends one write or firmware message; the device's
                        // acknowledgement queues the next.
                        ActionSendMessage();
                        break;
                    }
                case eEVENT_ID.MESSAGE_RECEIVED_FROM_DEVICE:
                    {
                        // Data must be the raw received frame as a byte array.
                        ActionProcessMessage((byte[])(_item.Data));
                        break;
                    }
                case eEVENT_ID.READ_FROM_DEVICE:
                    {
                        // A read runs only on the first READ_FROM_DEVICE after a ping answer.
                        // Otherwise the event is parked and a ping is queued. The answer, handled
                        // in PINGING_DEVICE, restores COMM_CONNECTED and queues this event again,
                        // and this time prvPinged is true.
                        if (prvPinged)
                        {
                            prvPinged = false;
                            ActionReadFromDevice();
                        }
                        else
                        {
                            prvPreviousState = eSTATE_ID.COMM_CONNECTED;
                            prvPreviousEvent = eEVENT_ID.READ_FROM_DEVICE;
                            // ActionReadFromDevice does not use the parked data; only the replayed
                            // event id matters.
                            prvPreviousEventData = new cConfiguration();
                            QueueEvent(new EventItem(eEVENT_ID.PING_DEVICE, prvLastPort));
                        }

                        break;
                    }
                case eEVENT_ID.WRITE_TO_DEVICE:
                    {
                        // Same ping guard as the read. Data must be a cConfiguration; it is cast
                        // here and again when the event is replayed.
                        if (prvPinged)
                        {
                            prvPinged = false;
                            try
                            {
                                // The progress dialog opens before ActionWriteToDevice sends its
                                // first progress update.
                                MainFormProxy.ShowWriteProgress();
                                ActionWriteToDevice((cConfiguration)_item.Data);
                            }
                            catch (Exception e)
                            {
                                // Exceptions from a guarded action are logged through MainForm
                                // rather than shown. prvPinged is already cleared, so a retry
                                // sends a fresh ping.
                                MainForm.EventLogEntry(e.ToString());
                            }
                        }
                        else
                        {
                            prvPreviousState = eSTATE_ID.COMM_CONNECTED;
                            prvPreviousEvent = eEVENT_ID.WRITE_TO_DEVICE;
                            prvPreviousEventData = (cConfiguration)_item.Data;
                            QueueEvent(new EventItem(eEVENT_ID.PING_DEVICE, prvLastPort));
                        }

                        break;
                    }
                case eEVENT_ID.TOGGLE_CONNECTION:
                case eEVENT_ID.DISCONNECT:
                    {
                        ActionDisconnect();
                        break;
                    }
                case eEVENT_ID.PING_DEVICE:
                    {
                        ActionPingDevice(prvLastPort);
                        break;
                    }
                case eEVENT_ID.FIRMWARE_UPGRADE:
                    {
                        // Data is the whole firmware file as a byte array. It is parked unchanged
                        // across the ping and cast only when the upgrade starts.
                        if (prvPinged)
                        {
                            prvPinged = false;
                            try
                            {
                                MainFormProxy.ShowWriteProgress();
                                ActionFirmwareUpgrade((byte[])_item.Data);
                            }
                            catch (Exception e)
                            {
                                MainForm.EventLogEntry(e.ToString());
                            }
                        }
                        else
                        {
                            prvPreviousState = eSTATE_ID.COMM_CONNECTED;
                            prvPreviousEvent = eEVENT_ID.FIRMWARE_UPGRADE;
                            prvPreviousEventData = _item.Data;
                            QueueEvent(new EventItem(eEVENT_ID.PING_DEVICE, prvLastPort));
                        }

                        break;
                    }
                case eEVENT_ID.FIRMWARE_UPGRADE_CANCEL:
                    {
                        // Cancelling also waits for a fresh ping answer before the cancel request
                        // is sent.
                        if (prvPinged)
                        {
                            prvPinged = false;
                            try
                            {
                                ActionFirmwareUpgradeCancel();
                            }
                            catch (Exception e)
                            {
                                MainForm.EventLogEntry(e.ToString());
                            }
                        }
                        else
                        {
                            prvPreviousState = eSTATE_ID.COMM_CONNECTED;
                            prvPreviousEvent = eEVENT_ID.FIRMWARE_UPGRADE_CANCEL;
                            prvPreviousEventData = _item.Data;
                            QueueEvent(new EventItem(eEVENT_ID.PING_DEVICE, prvLastPort));
                        }

                        break;
                    }
                case eEVENT_ID.FIRMWARE_UPGRADE_REVERT:
                    {
                        // Revert follows the same ping guard, then starts the select-and-reset
                        // tail of the firmware sequence.
                        if (prvPinged)
                        {
                            prvPinged = false;
                            try
                            {
                                ActionFirmwareUpgradeRevert();
                            }
                            catch (Exception e)
                            {
                                MainForm.EventLogEntry(e.ToString());
                            }
                        }
                        else
                        {
                            prvPreviousState = eSTATE_ID.COMM_CONNECTED;
                            prvPreviousEvent = eEVENT_ID.FIRMWARE_UPGRADE_REVERT;
                            prvPreviousEventData = _item.Data;
                            QueueEvent(new EventItem(eEVENT_ID.PING_DEVICE, prvLastPort));
                        }

                        break;
                    }
                case eEVENT_ID.CONNECTION_TIMED_OUT:
                    {
                        // Same timeout handling as in COMM_DISCONNECTED. PINGING_DEVICE forwards
                        // its timeouts here as well.
                        MainFormProxy.ShowConnectionState(false);
                        MainFormProxy.SetStatusbarMessage("Disconnected");
                        CurrentState = eSTATE_ID.COMM_DISCONNECTED;
                        MainFormProxy.SetStatusbarMessage("Serial port " + prvSerialPorts[prvCurrentPortIndex].Port + " timed out.");
                        if (SerialPort != null)
                        {
                            // Stop Serial Port, clean-out port handler.
                            SerialPort.Stop();
                            SerialPort = null;
                        }

                        ActionConnect(prvSerialPorts);

                        break;
                    }
                default:
                    {
                        // Any event id not listed above is reported through ShowError with the
                        // current state name.
                        MainFormProxy.ShowError("DUCX has experienced an unhandled exception:\n\n" + CurrentState.ToString());
                        break;
                    }
            }
        }

        /// <summary>
        /// Handles events while a status ping is outstanding. The next device reply decides between
        /// replaying the parked event and closing the link.
        /// </summary>
        private void HandleStatePingDevice(EventItem _item)
        {
            switch (_item.Id)
            {
                case eEVENT_ID.SHUTDOWN:
                case eEVENT_ID.INITIALISE:
                case eEVENT_ID.CONNECT:
                case eEVENT_ID.LOAD_CONFIG:
                case eEVENT_ID.XML_FILE_READ:
                case eEVENT_ID.XML_FILE_WRITE:
                    {
                        MainFormProxy.SetStatusbarMessage("Event: " + _item.Id + " ignored.");
                        break;
                    }
                case eEVENT_ID.REQ_MESSAGE:
                case eEVENT_ID.SEND_MESSAGE:
                    {
                        // Sequence steps queued while the ping is outstanding are dropped, not
                        // deferred.
                        break;
                    }
                case eEVENT_ID.MESSAGE_RECEIVED_FROM_DEVICE:
                    {
                        ActionProcessPingResponse((byte[])(_item.Data));
                        // The response handler sets prvPinged only for a ping response. In that
                        // case the state and event stored before the ping are restored and queued
                        // again. Any other reply closes the link, and the stored event is not
                        // replayed.
                        if (prvPinged)
                        {
                            // The state before the ping is put back first, so the replayed event
                            // is handled by the connected handler.
                            CurrentState = prvPreviousState;
                            QueueEvent(new EventItem(prvPreviousEvent, prvPreviousEventData));
                        }
                        else
                        {
                            ActionDisconnect();
                            // ActionDisconnect changes the state only when a port handler exists;
                            // setting it here also covers the case where none is left.
                            CurrentState = eSTATE_ID.COMM_DISCONNECTED;
                        }
                        break;
                    }
                // A ping that gets no answer times out as a connected link does: the port is
                // closed and the scan moves on.
                case eEVENT_ID.CONNECTION_TIMED_OUT:
                    {
                        // Passed to the connected handler, so a ping that gets no answer moves the
                        // scan on.
                        HandleStateCommConnected(_item);
                        break;
                    }
                case eEVENT_ID.DISCONNECT:
                case eEVENT_ID.READ_FROM_DEVICE:
                case eEVENT_ID.WRITE_TO_DEVICE:
                    {
                        // A read, write or disconnect arriving during a ping closes the link
                        // instead of waiting for the answer.
                        ActionDisconnect();
                        break;
                    }
                case eEVENT_ID.TOGGLE_CONNECTION:
                    // Toggling is ignored while a ping is outstanding.
                    break;
                default:
                    {
                        MainFormProxy.ShowError("DUCX has experienced an unhandled exception:\n\n" + CurrentState.ToString());
                        break;
                    }
            }
        }

        /****************************************************************************************/
        // Actions
        /****************************************************************************************/

        public cConfiguration Config
        {
            // ActionWriteToDevice and ActionReadFromDevice both replace the object, so a reference
            // taken before either call does not follow later changes.
            get { return prvConfig; }
            set 
            {
               prvConfig = value; 
            }
        }

        /// <summary>
        /// The port is stopped before the state and flag change. With Shutdown set, HandleEvent
        /// drops the rest of the batch and the event loop exits.
        /// </summary>
        private void ActionShutdown()
        {
            ActionDisconnect();
            CurrentState = eSTATE_ID.SHUTDOWN;
            Shutdown = true;
        }

        /// <summary>
        /// Builds and sends the status ping that every connection check uses, and arms the comms
        /// timeout that decides whether the port gets an answer.
        /// </summary>
        private void SendStatus(string _Port)
        {
            // As packed below: byte 0 is zero, bytes 1-2 hold the host version, byte 3 is zero,
            // bytes 4-7 hold the UTC time, bytes 8-11 hold the local offset, and bytes 12-16 are
            // zero.
            byte[] payload = new byte[17]; // Host Ver (2), Flags (1), Time Now (4), Tz Offset (4), Reserved (6)

            // Unix time in whole seconds, truncated to uint. Example: 90 seconds past the epoch
            // gives 90, packed as 90, 0, 0, 0.
            uint currentUnixTimestamp = (uint)((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
            // A tick is 100 ns, so dividing by 10, 1000 and 1000 gives whole seconds. Example: a
            // +2 hour offset is 72,000,000,000 ticks, giving 7200. A negative offset wraps when
            // cast to uint, so -1 hour becomes 4294963696.
            uint currentTimeZoneOffset = (uint)(DateTimeOffset.Now.Offset.Ticks / 10 / 1000 / 1000);

            // Pack this value little endian
            payload[0] = 0;
            // The version is packed low byte first. Example: 0x0203 puts 0x03 in payload[1] and
            // 0x02 in payload[2].
            payload[1] = (byte)(Defines.DucxVersionNo & 0xff);
            payload[2] = (byte)((Defines.DucxVersionNo & 0xff00) >> 8);
            payload[3] = 0;
            // Four bytes, low byte first. Example: 0x12345678 packs as 0x78, 0x56, 0x34, 0x12.
            payload[4] = (byte)(currentUnixTimestamp & 0xff);
            payload[5] = (byte)((currentUnixTimestamp & 0xff00) >> 8);
            payload[6] = (byte)((currentUnixTimestamp & 0xff0000) >> 16);
            payload[7] = (byte)((currentUnixTimestamp & 0xff000000) >> 24);

            // Pack this value little endian
            payload[8] = (byte)(currentTimeZoneOffset & 0xff);
            payload[9] = (byte)((currentTimeZoneOffset & 0xff00) >> 8);
            payload[10] = (byte)((currentTimeZoneOffset & 0xff0000) >> 16);
            payload[11] = (byte)((currentTimeZoneOffset & 0xff000000) >> 24);

            payload[12] = 0;
            payload[13] = 0;
            payload[14] = 0;
            payload[15] = 0;
            payload[16] = 0;

            XTP_Message xtp = new XTP_Message();
            // The same ping serves as first contact after a port opens, as the check before
            // guarded actions, and as the resend after the device reports a reset.
            xtp.Encode((byte)eOPCODE.PING_COMMAND, payload);

            ActionWriteMessage(xtp.Message);

            MainFormProxy.SetStatusbarMessage("Serial port " + _Port + " opened.");
            // The timeout is cancelled when a RESPOND_PING_COMMAND reply is decoded, or a
            // TARGET_COMMS_STATUS_COMMAND reply outside the ping state. Otherwise the
            // CONNECTION_TIMED_OUT handlers stop this port and resume the scan.
            MainFormProxy.ArmCommsTimeout(10000);
        }

        /// <summary>
        /// Scans a list of ports for one that opens, or closes the link if a port handler is
        /// already set.
        /// </summary>
        private void ActionConnect(List<SerialPortBean> _serialPorts)
        {
            // With a handler already present this call acts as a disconnect; this is how
            // TOGGLE_CONNECTION closes a link from COMM_DISCONNECTED.
            if (SerialPort == null)
            {
                // A null or empty list leaves the state and the UI unchanged.
                if (_serialPorts != null)
                {
                    if (_serialPorts.Count > 0)
                    {
                        // Stored so that CONNECTION_TIMED_OUT can call back with the same list and
                        // its ConnectAttempted flags.
                        prvSerialPorts = _serialPorts;

                        try 
	                    {
                            // The scan starts again at index 0 on each call but skips ports that
                            // are already flagged, so repeated calls from timeouts walk the list
                            // only once. Example: with ports A, B and C, where A was flagged
                            // earlier, index 0 is skipped and B is flagged and opened; if B opens,
                            // the loop stops with the index at 1.
                            prvCurrentPortIndex = 0;
                            while (prvCurrentPortIndex < _serialPorts.Count)
                            {
                                if (!_serialPorts[prvCurrentPortIndex].ConnectAttempted)
                                {
                                    if (!string.IsNullOrEmpty(_serialPorts[prvCurrentPortIndex].Port))
                                    {
                                        // The flag is set before opening, so a port that fails to
                                        // open or later times out is not tried again from this
                                        // list.
                                        _serialPorts[prvCurrentPortIndex].ConnectAttempted = true;
                                        prvLastPort = _serialPorts[prvCurrentPortIndex].Port;
                                        SerialPort = new PortHandler(this, _serialPorts[prvCurrentPortIndex].Port);

                                        SerialPort.Start();

                                        // An open port is only a candidate. The state becomes
                                        // COMM_CONNECTED at once, but the device is confirmed only
                                        // when the ping is answered, and a timeout brings the scan
                                        // back here.
                                        if (SerialPort.isOpen())
                                        {
                                            MainFormProxy.ShowConnectionState(true);
                                            CurrentState = eSTATE_ID.COMM_CONNECTED;
                                            SendStatus(_serialPorts[prvCurrentPortIndex].Port);
                                            break;
                                        }
                                    }
                                }
                                // Ports with an empty name, ports already flagged, and ports that
                                // did not open are all passed over.
                                prvCurrentPortIndex++;
                            }

                            // Reaching the end means no untried port opened. The last handler is
                            // stopped, and the index goes back to 0 for the next scan.
                            if(prvCurrentPortIndex >= _serialPorts.Count)
                            {
                                if (SerialPort != null)
                                {
                                    SerialPort.Stop();
                                    SerialPort = null;
                                }
                                MainFormProxy.ShowConnectionState(false);
                                MainFormProxy.SetStatusbarMessage("Disconnected");
                                CurrentState = eSTATE_ID.COMM_DISCONNECTED;
                                prvCurrentPortIndex = 0;
                            }
	                    }
	                    catch (UnauthorizedAccessException)
	                    {
                            // An UnauthorizedAccessException ends the whole scan here instead of
                            // moving on to the next port; ports not yet reached stay unflagged.
                            if (SerialPort != null)
                            {
                                SerialPort.Stop();
                                SerialPort = null;
                            }
                            MainFormProxy.ShowConnectionState(false);
                            MainFormProxy.SetStatusbarMessage("Disconnected");
                            CurrentState = eSTATE_ID.COMM_DISCONNECTED;
                            MainFormProxy.ShowError("The port selected is currently in use. Please select a different port.");
	                    }
                    }
                }
            }
            else
            {
                // Disconnect branch: stops the existing handler and shows the link as down.
                if (SerialPort != null)
                {
                    // Stop Serial Port, clean-out port handler.
                    SerialPort.Stop();
                    SerialPort = null;
                }
                MainFormProxy.ShowConnectionState(false);
                MainFormProxy.SetStatusbarMessage("Disconnected");
                CurrentState = eSTATE_ID.COMM_DISCONNECTED;

            }
        }

        /// <summary>
        /// Sends a status ping on the open port and enters PINGING_DEVICE, so the next reply is
        /// read as the ping answer.
        /// </summary>
        private void ActionPingDevice(string _port)
        {
            // Needs the handler left by a successful connect; without one, this only resets the
            // state and the UI.
            if (SerialPort != null)
            {
                try
                {
                    // An empty port name does nothing at all: the state stays as it is and the
                    // parked event stays parked.
                    if (!string.IsNullOrEmpty(_port))
                    {
                        if (SerialPort.isOpen())
                        {
                            MainFormProxy.ShowConnectionState(true);
                            // The state changes before the ping goes out, so the reply is routed
                            // to ActionProcessPingResponse instead of ActionProcessMessage.
                            CurrentState = eSTATE_ID.PINGING_DEVICE;
                            SendStatus(_port);
                        }
                        else
                        {
                            // The handler exists but the port has closed, so it is stopped and
                            // cleared and the user is asked for another port.
                            if (SerialPort != null)
                            {
                                // Stop Serial Port, clean-out port handler.
                                SerialPort.Stop();
                                SerialPort = null;
                            }

                            MainFormProxy.ShowConnectionState(false);
                            MainFormProxy.SetStatusbarMessage("Disconnected");
                            CurrentState = eSTATE_ID.COMM_DISCONNECTED;
                            MainFormProxy.ShowError("The port selected is currently unavailable. Please select a different port.");
                        }
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    if (SerialPort != null)
                    {
                        // Stop Serial Port, clean-out port handler.
                        SerialPort.Stop();
                        SerialPort = null;
                    }

                    MainFormProxy.ShowConnectionState(false);
                    MainFormProxy.SetStatusbarMessage("Disconnected");
                    CurrentState = eSTATE_ID.COMM_DISCONNECTED;
                    MainFormProxy.ShowError("The port selected is currently in use. Please select a different port.");
                }
            }
            else
            {
                // SerialPort is null in this branch, so only the UI and the state are reset.
                if (SerialPort != null)
                {
                    // Stop Serial Port, clean-out port handler.
                    SerialPort.Stop();
                    SerialPort = null;
                }

                MainFormProxy.ShowConnectionState(false);
                MainFormProxy.SetStatusbarMessage("Disconnected");
                CurrentState = eSTATE_ID.COMM_DISCONNECTED;
            }
        }

        /// <summary>
        /// Closes the port and resets the UI and the state. With no handler set it does nothing, so
        /// a second call has no effect.
        /// </summary>
        private void ActionDisconnect()
        {
            if (SerialPort != null)
            {
                if (SerialPort != null)
                {
                    // Stop Serial Port, clean-out port handler.
                    SerialPort.Stop();
                    SerialPort = null;
                }

                MainFormProxy.ShowConnectionState(false);
                MainFormProxy.SetStatusbarMessage("Disconnected");
                CurrentState = eSTATE_ID.COMM_DISCONNECTED;

                MainFormProxy.CloseTeraTerm();


            }
        }

        /// <summary>
        /// Loads a configuration either through the dialog or straight from a given path, then
        /// hands it to the form.
        /// </summary>
        private void ActionOpenConfiguration(string _path)
        {
            cConfiguration config = new cConfiguration();
            
            // Show Open File dialog box
            if (string.IsNullOrEmpty(_path))
            {           
                // The empty cConfiguration is passed along with an empty path, and the proxy shows
                // the open dialog.
                MainFormProxy.OpenConfigurationFile("Configuration", "", config, false);
            }
            else // A File has been double-clicked to open this application (path is passed)
            {
                XmlConfigReader reader = new XmlConfigReader();
                config = reader.ReadXmlConfig(_path);

                // The file name is the text after the last backslash. Example: "C:\cfg\site.xml"
                // gives "site.xml". With no backslash, LastIndexOf returns -1 and Substring(0)
                // keeps the whole path.
                int lastSlashPos = _path.LastIndexOf("\\");
                string filename = _path.Substring(lastSlashPos + 1);
                MainFormProxy.OpenConfigurationFile(filename, _path, config, false);
            }
        }

        private void ActionSaveXmlFile(Object[] _param)
        {
            // The caller packs the path at index 0 and the configuration at index 1; other types
            // fail the casts and are caught in HandleEvent.
            string path = (string)(_param[0]);
            MainFormProxy.SetStatusbarMessage("Saving configuration " + path);

            cConfiguration config = (cConfiguration)(_param[1]);
            XmlConfigWriter writer = new XmlConfigWriter();
            // Both trailing arguments to WriteConfig are passed as null here.
            writer.WriteConfig(path, config, null, null);

            MainFormProxy.SetStatusbarMessage("configuration saved.");
        }

        /// <summary>
        /// Starts a configuration write; from here on, each device acknowledgement drives one
        /// SEND_MESSAGE step.
        /// </summary>
        private void ActionWriteToDevice(cConfiguration _config)
        {
            // Only the entry counter is reset here. The text counter is reset when its step ends,
            // and the progress counts are reset by the first data routing step.
            prvDataRoutingSendCount = 0;
            prvConfig = _config;

            MainFormProxy.SetStatusbarMessage("Writing to device...");
            // The counts shown here are whatever the previous sequence left; the first send step
            // recomputes them.
            MainFormProxy.SetWriteProgress("Writing to device", prvSentMessageCount, prvTotalMessageCount);

            // Send the first message
            prvSendMessageState = eSTATE_ID.SEND_DATA_ROUTING;
            // The first step is queued rather than called, so it runs after this event on the
            // worker thread. Each later step is queued by a MESSAGE_RECEIVED acknowledgement.
            QueueEvent(new EventItem(eEVENT_ID.SEND_MESSAGE));
        }

        /// <summary>
        /// Only stores the file. The bank half is chosen once the device's DFU init reply says
        /// which bank to write.
        /// </summary>
        private void ActionFirmwareUpgrade(byte[] Firmware)
        {
            prvMasterFirmwareImage = Firmware;
            prvSendMessageState = eSTATE_ID.SEND_DFU_INIT;
            QueueEvent(new EventItem(eEVENT_ID.SEND_MESSAGE));
        }
        
        private void ActionFirmwareUpgradeCancel()
        {
            // The cancel message is sent on the next SEND_MESSAGE, which this queues at once.
            prvSendMessageState = eSTATE_ID.SEND_DFU_CANCEL;
            QueueEvent(new EventItem(eEVENT_ID.SEND_MESSAGE));
        }

        private void ActionFirmwareUpgradeRevert()
        {
            // Starting at the select step makes a revert send DFU_SELECT_REQUEST and then, on the
            // acknowledgement, the reset, with no image transfer.
            prvSendMessageState = eSTATE_ID.SEND_DFU_SELECT;
            QueueEvent(new EventItem(eEVENT_ID.SEND_MESSAGE));
        }

        /// <summary>
        /// Last message of a configuration write: a RESET_COMMAND with four zero bytes.
        /// </summary>
        private void ActionResetDevice()
        {
            byte[] payload = new byte[4];
            XTP_Message xtp = new XTP_Message();
            xtp.Encode((byte)eOPCODE.RESET_COMMAND, payload);
            ActionWriteMessage(xtp.Message);
        }

        /// <summary>
        /// Runs one step of the write or firmware sequence: it sends at most one message and moves
        /// prvSendMessageState on.
        /// </summary>
        private void ActionSendMessage()
        {
            Serialise serialise = new Serialise();

            // Child buttons are disabled at every step. In this class, only the completion of a
            // read turns them back on.
            MainFormProxy.SetChildButtonState(false);
            string message;
            XTP_Message xtp;

            // The next call comes from the SEND_MESSAGE queued when the device acknowledges this
            // message, or from the DFU init reply handler.
            switch(prvSendMessageState)
            {
                case eSTATE_ID.SEND_DATA_ROUTING:
                    {
                        if (!prvSentDRT_NoEntries)
                        {
                            message = "Writing to device - Number of Routing Entries ";

                            // calculate total number of messages to be sent
                            if (Defines.IP_MAX_ENTRIES % prvIPtableMsgSize == 0)
                            {
                                // The total covers two messages per entry (entry and text), two
                                // single messages, the IP table chunks, and a fixed extra term.
                                // Example: if IP_MAX_ENTRIES were 200 and NoEntries 3, then 200 %
                                // 50 is 0, giving 6 + 2 + (4 + 1) = 13. At 220 the remainder
                                // branch gives 6 + 2 + (4 + 2) + 1 = 15.
                                prvTotalMessageCount = (prvConfig.NoEntries * 2) + 2 + ((Defines.IP_MAX_ENTRIES / prvIPtableMsgSize) + 1);
                            }
                            else
                            {
                                prvTotalMessageCount = (prvConfig.NoEntries * 2) + 2 + ((Defines.IP_MAX_ENTRIES / prvIPtableMsgSize) + 2) + 1;
                            }

                            prvSentMessageCount = 0;
                            byte[] payload = new byte[4]; // No entries (2), Start Entry (1) LB, Entries to Send (1) LB
                            
                            // Bytes 0-1 are both 255 in this first message, unlike the entry
                            // messages that follow. Bytes 2-3 carry NoEntries low byte first, so
                            // 300 entries give 44 and 1.
                            payload[0] = 255;
                            payload[1] = 255;
                            payload[2] = (byte)(prvConfig.NoEntries & 0xff);
                            payload[3] = (byte)((prvConfig.NoEntries & 0xff00) >> 8);

                            xtp = new XTP_Message();
                            xtp.Encode((byte)eOPCODE.SET_DATA_ROUTING_REQUEST, payload);
                            ActionWriteMessage(xtp.Message);
                            MainFormProxy.SetStatusbarMessage(message);
                            MainFormProxy.SetWriteProgress(message, prvSentMessageCount, prvTotalMessageCount);
                            prvSentDRT_NoEntries = true;

                            // With no entries, the entry and text steps are both skipped, and the
                            // next acknowledgement sends the comms routing.
                            if (prvConfig.NoEntries == 0)
                            {
                                prvSendMessageState = eSTATE_ID.SEND_COMMS_ROUTING;
                                prvSentDRT_NoEntries = false;
                            }
                        }
                        else
                        {
                            message = "Writing to device - Data Routing Entry ";
                            // The guard skips the send once the index reaches NoEntries, but both
                            // counters still advance.
                            if (prvDataRoutingSendCount < prvConfig.NoEntries)
                            {
                                xtp = new XTP_Message();
                                xtp.Encode((byte)eOPCODE.SET_DATA_ROUTING_REQUEST, serialise.ConvertDataRoutingToPayload(prvConfig, prvDataRoutingSendCount));
                                ActionWriteMessage(xtp.Message);
                                MainFormProxy.SetStatusbarMessage(message + prvDataRoutingSendCount.ToString() + "...");
                                MainFormProxy.SetWriteProgress(message, prvSentMessageCount, prvTotalMessageCount);
                            }

                            prvDataRoutingSendCount++;
                            prvSentMessageCount++;

                            // Example: with NoEntries 2, two calls send entries 0 and 1; after the
                            // second the counter is 2 and the text step comes next.
                            if (prvDataRoutingSendCount >= prvConfig.NoEntries)
                            {
                                prvSendMessageState = eSTATE_ID.SEND_DATA_ROUTING_TEXT;
                                prvSentDRT_NoEntries = false;
                            }
                        }
                        break;
                    }
                case eSTATE_ID.SEND_DATA_ROUTING_TEXT:
                    {
                        message = "Writing to device - Data Routing Text ";
                        // This step is bounded by the length of the DataRouting list rather than
                        // by NoEntries.
                        if (prvDataRoutingTextSendCount < prvConfig.DataRouting.Count)
                        {
                            int i = 0;
                            byte[] payload = new byte[84];

                            // Entry index low byte, then high byte. Example: entry 300 gives 44
                            // and 1.
                            payload[i++] = (byte)prvDataRoutingTextSendCount; // set entry
                            payload[i++] = (byte)(prvDataRoutingTextSendCount / 256); // set entry upper byte
                            payload[i++] = 1; // start entry
                            payload[i++] = 0; // start entry upper byte
                            // SerialiseText writes the description from offset 4 with
                            // DRT_TEXT_LENGTH and returns the array that is then encoded.
                            payload = serialise.SerialiseText(payload, i, prvConfig.DataRouting[prvDataRoutingTextSendCount].Description, Defines.DRT_TEXT_LENGTH);

                            xtp = new XTP_Message();
                            xtp.Encode((byte)eOPCODE.SET_DATA_ROUTING_TEXT_REQUEST, payload);
                            ActionWriteMessage(xtp.Message);
                            MainFormProxy.SetStatusbarMessage(message + prvDataRoutingTextSendCount.ToString() + "...");
                            MainFormProxy.SetWriteProgress(message, prvSentMessageCount, prvTotalMessageCount);
                        }

                        prvDataRoutingTextSendCount++;
                        prvSentMessageCount++;

                        if (prvDataRoutingTextSendCount >= prvConfig.DataRouting.Count)
                        {
                            prvDataRoutingTextSendCount = 0;
                            prvSendMessageState = eSTATE_ID.SEND_COMMS_ROUTING;
                        }
                        break;
                    }
                case eSTATE_ID.SEND_COMMS_ROUTING:
                    {
                        message = "Writing to device - Comms routing ";
                        MainFormProxy.SetStatusbarMessage(message);
                        MainFormProxy.SetWriteProgress(message, prvSentMessageCount, prvTotalMessageCount);

                        xtp = new XTP_Message();
                        // One message carries the whole comms routing table, so the state moves on
                        // after a single send.
                        xtp.Encode((byte)eOPCODE.SET_COMMS_ROUTING_REQUEST, serialise.ConvertConfig_CommsRoutingToPayload(prvConfig));

                        ActionWriteMessage(xtp.Message);

                        prvSendMessageState = eSTATE_ID.SEND_SYS_CONFIG;
                        prvSentMessageCount++;
                        break;
                    }
                case eSTATE_ID.SEND_SYS_CONFIG:
                    {
                        message = "Writing to device - System configuration ";
                        MainFormProxy.SetStatusbarMessage(message);
                        MainFormProxy.SetWriteProgress(message, prvSentMessageCount, prvTotalMessageCount);

                        // The system configuration also goes out as a single message.
                        byte[] payload = serialise.ConvertSysConfigToPayload(prvConfig);

                        xtp = new XTP_Message();
                        xtp.Encode((byte)eOPCODE.SYS_CFG_SET_REQUEST, payload);

                        ActionWriteMessage(xtp.Message);

                        prvSendMessageState = eSTATE_ID.SEND_IP_TABLE;
                        prvSentMessageCount++;
                        break;
                    }
                case eSTATE_ID.SEND_IP_TABLE:
                    {
                        message = "Writing to device - IP Address Table ";
                        MainFormProxy.SetStatusbarMessage(message);
                        MainFormProxy.SetWriteProgress(message, prvSentMessageCount, prvTotalMessageCount);

                        // The table goes out in chunks of prvIPtableMsgSize entries starting at
                        // prvIPtableSendCount. Example: if IP_MAX_ENTRIES were 120, calls send
                        // entries 0-49 and 50-99; then 20 remain, the size drops to 20, and
                        // entries 100-119 finish the table.
                        int remaining = Defines.IP_MAX_ENTRIES - prvIPtableSendCount;
                        if (remaining > 0)
                        {
                            if (remaining < prvIPtableMsgSize)
                            {
                                prvIPtableMsgSize = (ushort)remaining;
                            }

                            xtp = new XTP_Message();
                            xtp.Encode((byte)eOPCODE.IP_ADDRESS_TABLE_SET_REQUEST, serialise.ConvertConfig_IPaddressTableToPayload(prvConfig, prvIPtableSendCount, prvIPtableMsgSize));
                            ActionWriteMessage(xtp.Message);

                            prvIPtableSendCount += prvIPtableMsgSize;
                            prvSentMessageCount++;
                        }

                        if (prvIPtableSendCount >= Defines.IP_MAX_ENTRIES)
                        {
                            prvIPtableSendCount = 0;
                            // The chunk size goes back to 50, so the next write starts with full
                            // chunks and its message total is computed with 50.
                            prvIPtableMsgSize = 50;
                            prvSendMessageState = eSTATE_ID.SEND_PORT_PARAMETERS;
                        }
                        break;
                    }
                case eSTATE_ID.SEND_PORT_PARAMETERS:
                    {
                        message = "Writing to device - Port Parameters ";
                        MainFormProxy.SetStatusbarMessage(message);
                        MainFormProxy.SetWriteProgress(message, prvSentMessageCount, prvTotalMessageCount);

                        xtp = new XTP_Message();
                        // Port parameters are one message, followed by the SMS numbers and then
                        // the reset.
                        xtp.Encode((byte)eOPCODE.PORT_PARAMETER_SET_REQUEST, serialise.ConvertConfig_PortParametersToPayload(prvConfig));
                        ActionWriteMessage(xtp.Message);

                        prvSendMessageState = eSTATE_ID.SEND_SMS_NUMBERS;
                        prvSentMessageCount++;
                        break;
                    }
                case eSTATE_ID.SEND_SMS_NUMBERS:
                    {
                        message = "Writing to device - SMS Text Numbers ";
                        MainFormProxy.SetStatusbarMessage(message);
                        MainFormProxy.SetWriteProgress(message, prvSentMessageCount, prvTotalMessageCount);

                        xtp = new XTP_Message();
                        xtp.Encode((byte)eOPCODE.SET_SMS_NUMBERS, serialise.ConvertSMSnumbersToPayload(prvConfig));
                        ActionWriteMessage(xtp.Message);

                        prvSendMessageState = eSTATE_ID.SEND_DEVICE_RESET;
                        prvSentMessageCount++;
                        break;
                    }
                case eSTATE_ID.SEND_DFU_INIT:
                    {
                        message = "Firmware Upgrade - Initialising handshake";
                        // First pass: with Initialised false, an empty DFU_INIT_REQUEST opens the
                        // handshake and the state stays on SEND_DFU_INIT. The DFU_INIT_RESPONSE
                        // handler sets Initialised and queues the next SEND_MESSAGE, which takes
                        // the other branch.
                        if (!prvDFUconfig.Initialised)
                        {
                            MainFormProxy.SetStatusbarMessage(message);

                            xtp = new XTP_Message();
                            xtp.Encode((byte)eOPCODE.DFU_INIT_REQUEST, new byte[0]);
                            ActionWriteMessage(xtp.Message);

                            prvSendMessageState = eSTATE_ID.SEND_DFU_INIT;
                        }
                        else
                        {
                            message = "Firmware Upgrade - Sending sequence details";
                            // Initialised is cleared as the sequence details go out, and the state
                            // moves on to the data step.
                            prvDFUconfig.Initialised = false;

                            MainFormProxy.SetStatusbarMessage(message);

                            xtp = new XTP_Message();
                            // The target version comes from the status that the last ping answer
                            // stored in prvConfig.DUCXstatus.
                            byte[] upgradeInit = serialise.SerialConfigToDFUInit(prvDFUconfig, prvConfig.DUCXstatus.TargetVersionNo, prvDFUconfig.TotalSize, prvDFUconfig.TotalPackets, prvDFUconfig.CurrentBank, prvDFUconfig.UpgradeBank);
                            xtp.Encode((byte)eOPCODE.DFU_INIT_REQUEST, upgradeInit);
                            ActionWriteMessage(xtp.Message);

                            prvSendMessageState = eSTATE_ID.SEND_DFU_DATA;
                        }
                        break;
                    }
                case eSTATE_ID.SEND_DFU_CANCEL:
                    {
                        message = "Firmware Upgrade - Cancelling";
                        MainFormProxy.SetStatusbarMessage(message);

                        xtp = new XTP_Message();
                        xtp.Encode((byte)eOPCODE.DFU_CANCEL_REQUEST, new byte[0]);
                        ActionWriteMessage(xtp.Message);

                        // Cancelling drops every image buffer and the transfer parameters, so a
                        // new upgrade needs the file again.
                        prvMasterFirmwareImage = null; //free up memory taken by firmware upgrade
                        prvNewFirmwareImage = null; //free up memory taken by firmware upgrade
                        prvNewFirmwareCRC = null; //free up memory taken by firmware upgrade
                        prvDFUsentEntries = false;
                        prvDFUconfig = new DFUconfig(); //clean out details of firmware upgrade

                        // With SEND_DATA_COMPLETE set, later acknowledgements queue nothing.
                        prvSendMessageState = eSTATE_ID.SEND_DATA_COMPLETE;

                        MainFormProxy.CloseWriteProgress();
                        MainFormProxy.CloseFirmwareUpgrade();
                        break;
                    }
                case eSTATE_ID.SEND_DFU_DATA:
                    {
                        message = "Firmware Upgrade - Firmware Image";

                        // Only the first data step loads the counters, so the packet index carries
                        // over from call to call.
                        if(prvDFUsentEntries == false)
                        {
                            prvDFUsentEntries = true;
                            prvSentMessageCount = 0;
                            prvTotalMessageCount = (int)prvDFUconfig.TotalPackets;
                        }

                        MainFormProxy.SetStatusbarMessage(message);
                        MainFormProxy.SetWriteProgress(message, prvSentMessageCount, prvTotalMessageCount);

                        // Every packet but the last is MessageSize bytes. Example: a 1000-byte
                        // image with MessageSize 256 and TotalPackets 4 sends packets 0, 1 and 2
                        // from offsets 0, 256 and 512, and packet 3 takes the branch below. With a
                        // total of one, the first call goes straight to that branch.
                        if (prvSentMessageCount < (prvTotalMessageCount - 1))
                        {
                            // Each packet starts with a 6-byte header: four bytes of packet
                            // number, then two bytes of data length, each byte taken through
                            // serialise.toByte.
                            byte[] msgData = new byte[6 + prvDFUconfig.MessageSize];

                            //Packet Number
                            msgData[0] = serialise.toByte((uint)prvSentMessageCount, 0);
                            msgData[1] = serialise.toByte((uint)prvSentMessageCount, 1);
                            msgData[2] = serialise.toByte((uint)prvSentMessageCount, 2);
                            msgData[3] = serialise.toByte((uint)prvSentMessageCount, 3);

                            msgData[4] = serialise.toByte(prvDFUconfig.MessageSize, 0);
                            msgData[5] = serialise.toByte(prvDFUconfig.MessageSize, 1);


                            // The source offset is the packet index times MessageSize, so packets
                            // cover the image back to back.
                            Array.Copy(prvNewFirmwareImage, (prvSentMessageCount * prvDFUconfig.MessageSize), msgData, 6, prvDFUconfig.MessageSize);

                            xtp = new XTP_Message();
                            xtp.Encode((byte)eOPCODE.DFU_UPGRADE_DATA, msgData);
                            ActionWriteMessage(xtp.Message);

                            prvSendMessageState = eSTATE_ID.SEND_DFU_DATA;
                            prvSentMessageCount++;
                        }
                        else
                        {
                            // The last packet carries what is left after the full packets, or a
                            // full packet when the length divides evenly. Example: 1000 % 256 is
                            // 232, copied from offset 768; a 1024-byte image gives 0, so 256 is
                            // used.
                            ushort lastMessageByteCount = (ushort)(prvNewFirmwareImage.Length % prvDFUconfig.MessageSize);
                            if (lastMessageByteCount == 0)
                            {
                                lastMessageByteCount = prvDFUconfig.MessageSize;
                            }

                            byte[] msgData = new byte[6 + lastMessageByteCount];

                            //Packet Number
                            msgData[0] = serialise.toByte((uint)prvSentMessageCount, 0);
                            msgData[1] = serialise.toByte((uint)prvSentMessageCount, 1);
                            msgData[2] = serialise.toByte((uint)prvSentMessageCount, 2);
                            msgData[3] = serialise.toByte((uint)prvSentMessageCount, 3);

                            msgData[4] = serialise.toByte(lastMessageByteCount, 0);
                            msgData[5] = serialise.toByte(lastMessageByteCount, 1);

                            Array.Copy(prvNewFirmwareImage, (prvSentMessageCount * prvDFUconfig.MessageSize), msgData, 6, lastMessageByteCount);

                            xtp = new XTP_Message();
                            xtp.Encode((byte)eOPCODE.DFU_UPGRADE_DATA, msgData);
                            ActionWriteMessage(xtp.Message);

                            // Verification follows on the next acknowledgement. The progress
                            // dialog closes now because the whole image has been sent.
                            prvSendMessageState = eSTATE_ID.SEND_DFU_VERIFY;

                            MainFormProxy.CloseWriteProgress();
                        }
                        break;
                    }
                case eSTATE_ID.SEND_DFU_VERIFY:
                    {
                        message = "Firmware Upgrade - Verifying image";
                        MainFormProxy.SetStatusbarMessage(message);

                        // Only the first two bytes of the CRC are sent with the verify request.
                        byte[] msgData = new byte[2];
                        msgData[0] = prvNewFirmwareCRC[0];
                        msgData[1] = prvNewFirmwareCRC[1];

                        xtp = new XTP_Message();
                        xtp.Encode((byte)eOPCODE.DFU_VERIFY_REQUEST, msgData);
                        ActionWriteMessage(xtp.Message);

                        // After a verify acknowledgement, the device is told to select the other
                        // image.
                        prvSendMessageState = eSTATE_ID.SEND_DFU_SELECT;
                        break;
                    }
                case eSTATE_ID.SEND_DFU_SELECT:
                    {
                        message = "Firmware Upgrade - Selecting alternate firmware image";
                        MainFormProxy.SetStatusbarMessage(message);

                        xtp = new XTP_Message();
                        xtp.Encode((byte)eOPCODE.DFU_SELECT_REQUEST, new byte[0]);
                        ActionWriteMessage(xtp.Message);

                        prvSendMessageState = eSTATE_ID.SEND_DFU_RESET;
                        break;
                    }
                case eSTATE_ID.SEND_DFU_RESET:
                    {
                        message = "Firmware Upgrade - Resetting Device";
                        MainFormProxy.SetStatusbarMessage(message);

                        xtp = new XTP_Message();
                        xtp.Encode((byte)eOPCODE.DFU_RESET_REQUEST, new byte[0]);
                        ActionWriteMessage(xtp.Message);

                        prvSendMessageState = eSTATE_ID.SEND_DATA_COMPLETE;

                        // The link is closed straight after the reset request is written, without
                        // waiting for an acknowledgement.
                        ActionDisconnect();

                        MainFormProxy.ShowInfo("Firmware Upgrade Complete. Resetting Device.");

                        MainFormProxy.CloseFirmwareUpgrade();

                        prvMasterFirmwareImage = null; //free up memory taken by firmware upgrade
                        prvNewFirmwareImage = null; //free up memory taken by firmware upgrade
                        prvNewFirmwareCRC = null; //free up memory taken by firmware upgrade
                        prvDFUsentEntries = false;
                        prvDFUconfig = new DFUconfig(); //clean out details of firmware upgrade

                        prvSendMessageState = eSTATE_ID.SEND_DATA_COMPLETE;

                        
                        break;
                    }
                case eSTATE_ID.SEND_DEVICE_RESET:
                    {
                        message = "Writing to device completed";
                        MainFormProxy.SetStatusbarMessage(message);
                        MainFormProxy.SetWriteProgress(message, prvSentMessageCount, prvTotalMessageCount);
                        MainFormProxy.CloseWriteProgress();

                        // The reset is the final message of a configuration write; the state moves
                        // to complete so its acknowledgement queues nothing.
                        ActionResetDevice();
                        prvSendMessageState = eSTATE_ID.SEND_DATA_COMPLETE;
                        break;
                    }
                case eSTATE_ID.SEND_DATA_COMPLETE:
                    {
                        // done
                        break;
                    }
            }
        }

        /// <summary>
        /// Starts a configuration read; each reply from the device queues the next REQ_MESSAGE.
        /// </summary>
        private void ActionReadFromDevice()
        {
            MainFormProxy.SetStatusbarMessage("Reading from device...");
            MainFormProxy.SetChildButtonState(false);

            cConfiguration config = new cConfiguration();
            // The status from the last ping answer is carried into the fresh configuration, so the
            // read does not lose it.
            config.DUCXstatus = prvConfig.DUCXstatus;
            prvConfig = config;
 
            // The entry and text indices both start at 0 so the read covers every entry again.
            prvDataRoutingReqCount = 0;
            prvDataRoutingTextReqCount = 0;
            // A read that stopped part-way leaves these behind, so each read starts again from
            // the entry count and the start of the IP table.
            prvRequestDRT_NoEntries = false;
            prvIPtableReqCount = 0;

            // Request the first message
            prvCurrentReqMessageState = eSTATE_ID.REQUEST_DATA_ROUTING;
            // Queued rather than called, so the first request runs after this event on the worker
            // thread.
            QueueEvent(new EventItem(eEVENT_ID.REQ_MESSAGE));
        }


        private void ActionReqMessage()
        {
            byte[] payload;
            XTP_Message xtp;

            // Each call sends at most one request. The matching response case in
            // ActionProcessMessage queues the next REQ_MESSAGE until the state reaches
            // REQUEST_DATA_COMPLETE.
            switch (prvCurrentReqMessageState)
            {
                case eSTATE_ID.REQUEST_DATA_ROUTING:
                    {
                        payload = new byte[4]; // No entries (2), Start Entry (1), Entries to Send (1)
                        if (!prvRequestDRT_NoEntries)
                        {
                            // The first request carries 255, 255, 0, 0; the loop bound
                            // prvConfig.NoEntries is read only after its reply has been processed.
                            payload[0] = 255;
                            payload[1] = 255;
                            payload[2] = 0;
                            payload[3] = 0;
                            xtp = new XTP_Message();
                            xtp.Encode((byte)eOPCODE.GET_DATA_ROUTING_REQUEST, payload);
                            ActionWriteMessage(xtp.Message);
                            MainFormProxy.SetStatusbarMessage("Reading from device - number of Data Routing entries...");
                            prvRequestDRT_NoEntries = true;
                        }
                        else
                        {
                            if (prvDataRoutingReqCount < prvConfig.NoEntries)
                            {
                                // Entry index low byte first, then a count of 1 in bytes 2-3.
                                // Example: entry 300 gives 44, 1, 1, 0.
                                payload[0] = (byte)(prvDataRoutingReqCount & 0xff);
                                payload[1] = (byte)((prvDataRoutingReqCount & 0xff00) >> 8);
                                payload[2] = 1;
                                payload[3] = 0;
                                xtp = new XTP_Message();
                                xtp.Encode((byte)eOPCODE.GET_DATA_ROUTING_REQUEST, payload);
                                ActionWriteMessage(xtp.Message);
                                MainFormProxy.SetStatusbarMessage("Reading from device - Routing Entry " + prvDataRoutingReqCount.ToString() + "...");
                            }
                            prvDataRoutingReqCount++;
                            if (prvDataRoutingReqCount >= prvConfig.NoEntries)
                            {
                                prvCurrentReqMessageState = eSTATE_ID.REQUEST_DATA_ROUTING_TEXT;
                                prvRequestDRT_NoEntries = false;
                            }
                            // With no entries, no request was sent on this call, so no reply will
                            // queue the next step. The text step is skipped and the next request
                            // is queued directly.
                            if (prvConfig.NoEntries == 0)
                            {
                                prvCurrentReqMessageState = eSTATE_ID.REQUEST_SYS_CONFIG;
                                QueueEvent(new EventItem(eEVENT_ID.REQ_MESSAGE));
                            }
                        }
                        break;
                    }
                case eSTATE_ID.REQUEST_DATA_ROUTING_TEXT:
                    {
                        payload = new byte[4]; // No entries (2), Start Entry (1), Entries to Send (1)
                        // Text requests use the same index layout as the entry requests and run up
                        // to NoEntries.
                        if (prvDataRoutingTextReqCount < prvConfig.NoEntries)
                        {
                            payload[0] = (byte)(prvDataRoutingTextReqCount & 0xff);
                            payload[1] = (byte)((prvDataRoutingTextReqCount & 0xff00) >> 8);
                            payload[2] = 1;
                            payload[3] = 0;
                            xtp = new XTP_Message();
                            xtp.Encode((byte)eOPCODE.GET_DATA_ROUTING_TEXT_REQUEST, payload);
                            ActionWriteMessage(xtp.Message);
                            MainFormProxy.SetStatusbarMessage("Reading from device - Data Routing Text " + prvDataRoutingTextReqCount.ToString() + "...");
                        }

                        prvDataRoutingTextReqCount++;
                        if (prvDataRoutingTextReqCount >= prvConfig.NoEntries)
                        {
                            prvCurrentReqMessageState = eSTATE_ID.REQUEST_SYS_CONFIG;
                        }
                        break;
                    }
                case eSTATE_ID.REQUEST_SYS_CONFIG:
                    {
                        MainFormProxy.SetStatusbarMessage("Reading from device - System configuration...");

                        xtp = new XTP_Message();
                        xtp.Encode((byte)eOPCODE.SYS_CFG_GET_REQUEST, new byte[0]);
                        ActionWriteMessage(xtp.Message);

                        prvCurrentReqMessageState = eSTATE_ID.REQUEST_IP_TABLE;
                        break;
                    }
                case eSTATE_ID.REQUEST_IP_TABLE:
                    {
                        MainFormProxy.SetStatusbarMessage("Reading from device - IP Addresses routing...");

                        // Reads use chunks of 35 entries, against 50 for writes. Example: if
                        // IP_MAX_ENTRIES were 100, requests start at 0, 35 and 70, and the last
                        // asks for 30.
                        ushort msgsize = 35;

                        int remaining = Defines.IP_MAX_ENTRIES - prvIPtableReqCount;
                        // bounds check
                        payload = new byte[4];
                        if (remaining > 0)
                        {
                            if (remaining < msgsize)
                            {
                                msgsize = (ushort)remaining;
                            }

                            // Start offset, then chunk size, each packed low byte first.
                            payload[0] = (byte)(prvIPtableReqCount & 0x00ff);
                            payload[1] = (byte)((prvIPtableReqCount & 0xff00) >> 8);
                            payload[2] = (byte)(msgsize & 0x00ff);
                            payload[3] = (byte)((msgsize & 0xff00) >> 8);

                            xtp = new XTP_Message();
                            xtp.Encode((byte)eOPCODE.IP_ADDRESS_TABLE_GET_REQUEST, payload);
                            ActionWriteMessage(xtp.Message);

                            prvIPtableReqCount += msgsize;
                        }

                        // prvIPtableReqCount is a field, reset here and at the start of each read.
                        if (prvIPtableReqCount >= Defines.IP_MAX_ENTRIES)
                        {
                            prvIPtableReqCount = 0;
                            prvCurrentReqMessageState = eSTATE_ID.REQUEST_PORT_PARAMETERS;
                        }

                        break;
                    }
                case eSTATE_ID.REQUEST_PORT_PARAMETERS:
                    {
                        MainFormProxy.SetStatusbarMessage("Reading from device - Port Parameters...");

                        xtp = new XTP_Message();
                        // The remaining steps each send one request with an empty payload.
                        xtp.Encode((byte)eOPCODE.PORT_PARAMETER_GET_REQUEST, new byte[0]);
                        ActionWriteMessage(xtp.Message);

                        prvCurrentReqMessageState = eSTATE_ID.REQUEST_COMMS_ROUTING;
                        break;
                    }
                case eSTATE_ID.REQUEST_COMMS_ROUTING:
                    {
                        MainFormProxy.SetStatusbarMessage("Reading from device - Comms routing...");

                        xtp = new XTP_Message();
                        xtp.Encode((byte)eOPCODE.GET_COMMS_ROUTING_REQUEST, new byte[0]);
                        ActionWriteMessage(xtp.Message);

                        prvCurrentReqMessageState = eSTATE_ID.REQUEST_SMS_NUMBERS;
                        break;
                    }
                case eSTATE_ID.REQUEST_SMS_NUMBERS:
                    {
                        MainFormProxy.SetStatusbarMessage("Reading from device - SMS Text Numbers...");

                        xtp = new XTP_Message();
                        xtp.Encode((byte)eOPCODE.SMS_GET_NUMBERS, new byte[0]);
                        ActionWriteMessage(xtp.Message);

                        // Once this is set, the SMS reply still updates the view but queues
                        // nothing more.
                        prvCurrentReqMessageState = eSTATE_ID.REQUEST_DATA_COMPLETE;
                        break;
                    }

            }
        }

        /// <summary>
        /// Reads the reply that arrived during a ping and sets prvPinged for HandlePingDevice to
        /// test; it does not advance any sequence.
        /// </summary>
        private void ActionProcessPingResponse(byte[] _msg)
        {
            prvParentProxy.LogRx(_msg);

            try
            {

                XTP_Message xtp = new XTP_Message();

                // A frame that fails to decode closes the port.
                if (xtp.Decode(_msg) == false)
                {
                    ActionDisconnect();
                }
                else
                {
                    byte[] payload = xtp.Payload;

                    Serialise serialise = new Serialise();
                    switch (xtp.OpCode)
                    {
                        case (byte)eOPCODE.RESPOND_PING_COMMAND:
                            {
                                // Marks the ping as answered, so the parked event is replayed, and
                                // stops the comms timeout.
                                prvPinged = true;
                                MainFormProxy.CancelCommsTimeout();
                                // The target version is in payload bytes 1 (low) and 2 (high).
                                // Example: 0x05 and 0x21 give 0x2105.
                                ushort targetVersionNo = (ushort)((payload[2] << 8) & 0xff00 | (payload[1]) & 0x00ff);

                                if (IsCompatibilityWithDucx(targetVersionNo) == false)
                                {
                                    ActionTargetNewerThanDucx();
                                }
                                else
                                {
                                    // The final true argument is also used for the ping answer in
                                    // ActionProcessMessage; the comms status case passes false.
                                    serialise.ConvertPayloadToDUCXstatus(ref prvConfig, payload, true);
                                }
                                
                                break;
                            }
                        case (byte)eOPCODE.GET_DATA_ROUTING_COMMAND:
                        case (byte)eOPCODE.SYS_CFG_GET_RESPONSE:
                        case (byte)eOPCODE.GET_DATA_ROUTING_TEXT_COMMAND:
                        case (byte)eOPCODE.GET_COMMS_ROUTING_RESPONSE:
                        case (byte)eOPCODE.MESSAGE_RECEIVED:
                        case (byte)eOPCODE.TARGET_COMMS_STATUS_COMMAND:
                        case (byte)eOPCODE.RESET_COMMAND:
                            {
                                // These replies during a ping clear the flag, so the caller
                                // disconnects. Opcodes not listed leave the flag unchanged.
                                prvPinged = false;
                                break;
                            }
                        // ignore these as DUCX shouldn't receive them
                        case (byte)eOPCODE.SET_DATA_ROUTING_REQUEST:
                        case (byte)eOPCODE.SYS_CFG_SET_REQUEST:
                        case (byte)eOPCODE.SET_DATA_ROUTING_TEXT_REQUEST:
                        case (byte)eOPCODE.SET_COMMS_ROUTING_REQUEST:
                        case (byte)eOPCODE.TEST_COMMAND:
                        case (byte)eOPCODE.TEST_RESPONSE:
                            {
                                break;
                            }
                    }
                }

            }
            catch (Exception ex)
            {
                MainFormProxy.ShowError("DUCX has experienced an unhandled exception:\n\n" + ex.ToString());
            }
        }

        /// <summary>
        /// Handles a decoded reply while connected; most cases store data into prvConfig and queue
        /// the next read or write step.
        /// </summary>
        private void ActionProcessMessage(byte[] Message)
        {
            prvParentProxy.LogRx(Message);

            try
            {
                XTP_Message xtp = new XTP_Message();
                if (xtp.Decode(Message) == false)
                {
                    // A frame that fails to decode closes the port, and any sequence in progress
                    // stops.
                    ActionDisconnect();
                }
                else
                {
                    Serialise serialise = new Serialise();

                    // Process the message based on the Op Code
                    switch(xtp.OpCode)
                    {
                        case (byte)eOPCODE.MESSAGE_RECEIVED: 
                            {
                                // MESSAGE_RECEIVED is the acknowledgement that paces writes and
                                // firmware transfer, one SEND_MESSAGE per acknowledgement.
                                if (prvSendMessageState != eSTATE_ID.SEND_DATA_COMPLETE)
                                {
                                    try
                                    {
                                        QueueEvent(new EventItem(eEVENT_ID.SEND_MESSAGE));
                                    }
                                    catch (Exception e)
                                    {
                                        MainForm.EventLogEntry(e.ToString());
                                    }
                                }
                                break;
                            }
                        case  (byte)eOPCODE.RESET_COMMAND:
                            {
                                // After the device reports a reset, the status ping is sent again
                                // to the last port before the sequence goes on.
                                SendStatus(prvLastPort);
                                // The sleep blocks the worker thread for one second, so no other
                                // queued event runs during it.
                                System.Threading.Thread.Sleep(1000);

                                if (prvSendMessageState != eSTATE_ID.SEND_DATA_COMPLETE)
                                {
                                    try
                                    {
                                        QueueEvent(new EventItem(eEVENT_ID.SEND_MESSAGE));
                                    }
                                    catch (Exception e)
                                    {
                                        MainForm.EventLogEntry(e.ToString());
                                    }
                                }
                                break;
                            }
                        case (byte)eOPCODE.RESPOND_PING_COMMAND:
                            {
                                MainFormProxy.CancelCommsTimeout();

                                // Records the port that answered, using the scan index
                                // ActionConnect left on the open port.
                                Parameters.SetConfigPort(prvSerialPorts[prvCurrentPortIndex].Port);

                                ushort targetVersionNo = (ushort)((xtp.Payload[2] << 8) & 0xff00 | (xtp.Payload[1]) & 0x00ff);

                                if(IsCompatibilityWithDucx (targetVersionNo) == false)
                                {
                                    ActionTargetNewerThanDucx();
                                }
                                else
                                {
                                    serialise.ConvertPayloadToDUCXstatus(ref prvConfig, xtp.Payload, true);
                                }

                                break;
                            }
                        case (byte)eOPCODE.TARGET_COMMS_STATUS_COMMAND:
                            {
                                MainFormProxy.CancelCommsTimeout();
                                // Same version check as the ping answer, but the port is not
                                // recorded and ConvertPayloadToDUCXstatus gets false as its last
                                // argument.
                                ushort targetVersionNo = (ushort)((xtp.Payload[2] << 8) & 0xff00 | (xtp.Payload[1]) & 0x00ff);

                                if (IsCompatibilityWithDucx(targetVersionNo) == false)
                                {
                                    ActionTargetNewerThanDucx();
                                }
                                else
                                {
                                    serialise.ConvertPayloadToDUCXstatus(ref prvConfig, xtp.Payload, false);
                                }
                                break;
                            }
                        case (byte)eOPCODE.GET_DATA_ROUTING_COMMAND: 
                            {
                                // Bytes 0-1 low byte first form the value passed as the entry
                                // count. Example: 0x02 and 0x00 give 2.
                                ushort entriesToSend = (ushort)(((xtp.Payload[1] << 8) & 0xff00) | (xtp.Payload[0] & 0x00ff));
                                serialise.ConvertPayloadToDataRouting(prvConfig, xtp.Payload, entriesToSend);
                                if (prvCurrentReqMessageState != eSTATE_ID.REQUEST_DATA_COMPLETE)
                                {
                                    QueueEvent(new EventItem(eEVENT_ID.REQ_MESSAGE));
                                }
                                break;
                            }
                        case (byte)eOPCODE.GET_DATA_ROUTING_TEXT_COMMAND: 
                            {
                                ushort entriesToSend = (ushort)(((xtp.Payload[1] << 8) & 0xff00) | (xtp.Payload[0] & 0x00ff));
                                serialise.SerialDataRoutingTextToConfig(prvConfig, xtp.Payload, entriesToSend);
                                if (prvCurrentReqMessageState != eSTATE_ID.REQUEST_DATA_COMPLETE)
                                {
                                    QueueEvent(new EventItem(eEVENT_ID.REQ_MESSAGE));
                                }
                                break;
                            }
                        case (byte)eOPCODE.SYS_CFG_GET_RESPONSE: 
                            {
                                // When the parse fails, only the status bar changes and no further
                                // request is queued, so the read stops at this step.
                                if (serialise.ConvertPayloadToSysConfig(ref prvConfig, xtp.Payload))
                                {
                                    if (prvCurrentReqMessageState != eSTATE_ID.REQUEST_DATA_COMPLETE)
                                    {
                                        QueueEvent(new EventItem(eEVENT_ID.REQ_MESSAGE));
                                    }
                                }
                                else
                                {
                                    MainFormProxy.SetStatusbarMessage("Reading System Config from device failed.");
                                }
                                break;
                            }
                        case (byte)eOPCODE.IP_ADDRESS_TABLE_GET_RESPONSE: 
                            {
                                if (serialise.ConvertPayloadToConfig_IPaddressTable(ref prvConfig, xtp.Payload))
                                {
                                    if (prvCurrentReqMessageState != eSTATE_ID.REQUEST_DATA_COMPLETE)
                                    {
                                        QueueEvent(new EventItem(eEVENT_ID.REQ_MESSAGE));
                                    }
                                }
                                else
                                {
                                    MainFormProxy.SetStatusbarMessage("Reading IP Address Table from device failed.");
                                }
                                break;
                            }
                        case (byte)eOPCODE.PORT_PARAMETER_GET_RESPONSE:
                            {
                                if (serialise.ConvertPayloadToConfig_PortParameters(ref prvConfig, xtp.Payload))
                                {
                                    if (prvCurrentReqMessageState != eSTATE_ID.REQUEST_DATA_COMPLETE)
                                    {
                                        QueueEvent(new EventItem(eEVENT_ID.REQ_MESSAGE));
                                    }
                                }
                                else
                                {
                                    MainFormProxy.SetStatusbarMessage("Reading Port Parameters from device failed.");
                                }
                                break;
                            }
                        case (byte)eOPCODE.GET_COMMS_ROUTING_RESPONSE:
                            {
                                serialise.ConvertPayloadToConfig_CommsRouting(prvConfig, xtp.Payload);
                                if (prvCurrentReqMessageState != eSTATE_ID.REQUEST_DATA_COMPLETE)
                                {
                                    QueueEvent(new EventItem(eEVENT_ID.REQ_MESSAGE));
                                }
                                break;
                            }
                        case (byte)eOPCODE.SMS_GET_NUMBERS: 
                            {
                                if (serialise.ConvertPayloadToSMSnumbers(ref prvConfig, xtp.Payload))
                                {
                                    if (prvCurrentReqMessageState != eSTATE_ID.REQUEST_DATA_COMPLETE)
                                    {
                                        QueueEvent(new EventItem(eEVENT_ID.REQ_MESSAGE));
                                    }

                                    // SMS numbers are the last read step, so a successful parse
                                    // here shows the whole configuration and turns the child
                                    // buttons back on.
                                    MainFormProxy.UpdateConfigView(prvConfig, true);
                                    MainFormProxy.SetChildButtonState(true);
                                    MainFormProxy.SetStatusbarMessage("Reading from device completed.");
                                }
                                else
                                {
                                    MainFormProxy.SetStatusbarMessage("Reading SMS Numbers from device failed.");
                                }
                                break;
                            }
                        case (byte)eOPCODE.DFU_INIT_RESPONSE:
                            {
                                // Set only when the bank reply, or the bank comparison, allows the
                                // upgrade to go on; otherwise the cancel path runs.
                                bool matchesMegalink = false;
                                // The reply is parsed into this variable, and prvDFUconfig is
                                // assigned from it only once a bank half has been prepared.
                                DFUconfig megalinkDFUConfig = prvDFUconfig;
                                if (serialise.SerialDFUInitToConfig(ref megalinkDFUConfig, xtp.Payload))
                                {
                                    if (!megalinkDFUConfig.Initialised) //If false: is initialisation request from Mega_Link
                                    {
                                        // A device init request arriving when no file was given is
                                        // answered with a cancel.
                                        if (prvMasterFirmwareImage == null)
                                        {
                                            // No upgrade was started on this side, so the unit is told to cancel.
                                            prvSendMessageState = eSTATE_ID.SEND_DFU_CANCEL;
                                            QueueEvent(new EventItem(eEVENT_ID.SEND_MESSAGE));
                                        }
                                        else if ((prvMasterFirmwareImage.Length % 2) == 0) // Sanity check. Firmware must be in 16 bit words, which means even bytes
                                        {
                                            uint firmwareStartOffset = 0;
                                            // The master file is treated as two equal halves, one
                                            // per bank. Example: a 4096-byte file gives a size of
                                            // 2048. Bank A copies bytes 0-2047 and bank B copies
                                            // bytes 2048-4095.
                                            megalinkDFUConfig.UpgradeImageSize = (uint)(prvMasterFirmwareImage.Length / 2); //Upgrade image written in 16 bits. Need half number of bytes;
                                            switch (megalinkDFUConfig.UpgradeBank)
                                            {
                                                case Defines.BANK_A: //Sending to Bank 1. So send first half.
                                                    firmwareStartOffset = 0;
                                                    // The array is PaddingSize bytes longer than the
                                                    // copied half; those bytes stay zero, as new arrays
                                                    // start zeroed.
                                                    byte[] firmwareBank1 = new byte[megalinkDFUConfig.UpgradeImageSize + megalinkDFUConfig.PaddingSize];
                                                    Array.Copy(prvMasterFirmwareImage, firmwareStartOffset, firmwareBank1, 0, megalinkDFUConfig.UpgradeImageSize);
                                                    prvNewFirmwareImage = firmwareBank1;
                                                    matchesMegalink = true;
                                                    break;
                                                case Defines.BANK_B: //Sending to Bank 2. So send second half.
                                                    firmwareStartOffset = megalinkDFUConfig.UpgradeImageSize;
                                                    byte[] firmwareBank2 = new byte[megalinkDFUConfig.UpgradeImageSize + megalinkDFUConfig.PaddingSize];
                                                    Array.Copy(prvMasterFirmwareImage, firmwareStartOffset, firmwareBank2, 0, megalinkDFUConfig.UpgradeImageSize);
                                                    prvNewFirmwareImage = firmwareBank2;
                                                    matchesMegalink = true;
                                                    break;
                                                case Defines.NO_BANKS:
                                                    MainFormProxy.ShowError("DFU INIT Failed: Upgrade bank not set."); //should never happen
                                                    break;
                                                default:
                                                    MainFormProxy.ShowError("DFU INIT Failed: Unrecognized upgrade bank."); //should never happen
                                                    break;
                                            }
                                            if (matchesMegalink)
                                            {
                                                // If prvSendMessageState is SEND_DATA_COMPLETE, as
                                                // after a cancel or a finished sequence, a matching
                                                // bank is answered with a cancel instead.
                                                if (prvSendMessageState != eSTATE_ID.SEND_DATA_COMPLETE)
                                                {
                                                    megalinkDFUConfig.Initialised = true; // This gets reset when sequence transfer is complete, or aborted;
                                                    prvDFUconfig = megalinkDFUConfig;
                                                    XTP_Message xtp2 = new XTP_Message();
                                                    // The CRC is taken over the half plus its padding,
                                                    // the same bytes the data packets carry.
                                                    prvNewFirmwareCRC = xtp2.calcLongCRC(prvNewFirmwareImage);
                                                    QueueEvent(new EventItem(eEVENT_ID.SEND_MESSAGE));
                                                }
                                                else
                                                {
                                                    prvSendMessageState = eSTATE_ID.SEND_DFU_CANCEL;
                                                    QueueEvent(new EventItem(eEVENT_ID.SEND_MESSAGE));
                                                }

                                            }
                                            else
                                            {
                                                /* On failure, DUCX should immediately send a cancel request to Mega_Link to instruct it to abort the upgrade. */
                                                MainFormProxy.CloseWriteProgress();

                                                prvSendMessageState = eSTATE_ID.SEND_DFU_CANCEL;
                                                QueueEvent(new EventItem(eEVENT_ID.SEND_MESSAGE));
                                            }
                                        }
                                        else
                                        {
                                            MainFormProxy.ShowError("Corrupt Firmware Image Size.");
                                            /* If there’s a problem with the uploaded file, cancel the upgrade process as immediately */
                                            prvSendMessageState = eSTATE_ID.SEND_DFU_CANCEL;
                                            QueueEvent(new EventItem(eEVENT_ID.SEND_MESSAGE));
                                        }

                                        

                                    }
                                    else //Is response notification from Mega_Link. Initialisation process complete;
                                    {
                                        //Check if Mega_Link upgrade details sent OTA match those expected by DUCX. Abort
                                        //upgrade operation if mismatched.
                                        
                                        /* Check some details to see if returned initialisation details match those expected */
                                        prvDFUconfig.Initialised = false;
                                        // The second reply must report the same current and
                                        // upgrade banks as the stored transfer parameters before
                                        // packets are sent.
                                        if (prvDFUconfig.CurrentBank == megalinkDFUConfig.CurrentBank)
                                        {
                                            if (prvDFUconfig.UpgradeBank == megalinkDFUConfig.UpgradeBank)
                                            {
                                                matchesMegalink = true;
                                            }
                                        }
                                        if (matchesMegalink)
                                        {
                                            /* If the Mega_Link sends the message without any problems, the DUCX should then
                                            proceed to send the uploaded firmware image using the DFU_UPGRADE_DATA message. */
                                            QueueEvent(new EventItem(eEVENT_ID.SEND_MESSAGE));
                                        }
                                        else
                                        {
                                            MainFormProxy.ShowError("DFU INIT Failed: DUCX and Mega_Link upgrade details do not match. Aborting Firmware Upgrade");
                                        /* If the Mega_Link sends the message without any problems, the DUCX should
                                        immediately send a cancel request to Mega_Link to instruct it to abort the
                                        upgrade. */
                                        prvSendMessageState = eSTATE_ID.SEND_DFU_CANCEL;
                                        QueueEvent(new EventItem(eEVENT_ID.SEND_MESSAGE));
                                        }
                                    }
                                }
                                else
                                {
                                    MainFormProxy.ShowError("Corrupt DFU_INIT message received.");
                                    /* If the Mega_Link sends the message without any problems, the DUCX should
                                    immediately send a cancel request to Mega_Link to instruct it to abort the
                                    upgrade. */
                                    prvSendMessageState = eSTATE_ID.SEND_DFU_CANCEL;
                                    QueueEvent(new EventItem(eEVENT_ID.SEND_MESSAGE));
                                }

                                break;
                            }
                        case (byte)eOPCODE.DFU_CANCEL_RESPONSE:
                            {
                                MainFormProxy.SetStatusbarMessage("Mega Link cancelled upgrade process");
                                // Filled from the payload below; its strings are shown only when
                                // the parse succeeds.
                                DfuCancel dfuCancel = new DfuCancel();

                                prvMasterFirmwareImage = null; //free up memory taken by firmware upgrade
                                prvNewFirmwareImage = null; //free up memory taken by firmware upgrade
                                prvNewFirmwareCRC = null; //free up memory taken by firmware upgrade
                                prvDFUsentEntries = false;
                                prvDFUconfig = new DFUconfig(); //clean out details of firmware upgrade

                                // Completing here stops any acknowledgement still in flight from
                                // sending further upgrade messages.
                                prvSendMessageState = eSTATE_ID.SEND_DATA_COMPLETE;

                                /*  When the DUCX receives the notification from Mega_Link, it should close the wait dialog, and
                                 * display an information message box indicating at least why the process was cancelled, and
                                 *show the user how to restart the upgrade process. */
                                if (serialise.SerialDFUCancelToConfig(ref dfuCancel, xtp.Payload))
                                {
                                    MainFormProxy.ShowError("Mega Link cancelled upgrade process with the following information: \n\nMega_Link Cancel State: " + dfuCancel.CancelStateString() + "\n\nMega_Link Cancel Reason: " + dfuCancel.CancelReasonString());
                                    MainFormProxy.SetStatusbarMessage("Mega Link cancelled. State: " + dfuCancel.CancelStateString() + "Reason: " + dfuCancel.CancelReasonString());
                                }
                                else
                                {
                                    MainFormProxy.ShowError("Mega Link cancelled the upgrade process but Ducx could not process the reason code.");
                                    MainFormProxy.SetStatusbarMessage("Mega Link cancelled the upgrade process but Ducx could not process the reason code.");
                                }

                                // The progress and upgrade dialogs close whether or not the cancel
                                // reason could be read.
                                MainFormProxy.CloseWriteProgress();
                                MainFormProxy.CloseFirmwareUpgrade();
                                break;
                            }
                        // ignore these as DUCX shouldn't receive them
                        case (byte)eOPCODE.TEST_COMMAND:
                        case (byte)eOPCODE.TEST_RESPONSE:
                        case (byte)eOPCODE.SET_DATA_ROUTING_REQUEST:
                        case (byte)eOPCODE.SET_DATA_ROUTING_TEXT_REQUEST:
                        case (byte)eOPCODE.SYS_CFG_SET_REQUEST:
                        case (byte)eOPCODE.SET_COMMS_ROUTING_REQUEST:
                        case (byte)eOPCODE.IP_ADDRESS_TABLE_SET_REQUEST :
                        case (byte)eOPCODE.PORT_PARAMETER_SET_REQUEST :
                            {
                                break;
                            }  
                    }
                }
            }
            catch (Exception ex)
            {
                MainFormProxy.ShowError("DUCX has experienced an unhandled exception:\n\n" + ex.ToString());
                MainFormProxy.SetStatusbarMessage("DUCX has experienced an unhandled exception.");
            }
        }

        /// <summary>
        /// Every outgoing frame passes here. With no port handler, the frame is neither logged nor
        /// sent, while the caller's state still advances.
        /// </summary>
        private void ActionWriteMessage(byte[] _msg)
        {
            if (SerialPort != null)
            {
                prvParentProxy.LogTx(_msg);
                SerialPort.Send(_msg);
            }
        }

        /// <summary>
        /// Only the top four bits of the two versions are compared. Example: target 0x2105 against
        /// host 0x1FFF gives 0x2000 &gt; 0x1000, so the target is refused. Target 0x2FFF against
        /// host 0x2001 is accepted.
        /// </summary>
        private bool IsCompatibilityWithDucx(ushort _targetVersion)
        {
            bool compatible = true;

            if ((_targetVersion & 0xf000) > (Defines.DucxVersionNo & 0xf000))
            {
                compatible = false;
            }

            return compatible;
        }

        private void ActionTargetNewerThanDucx()
        {
            // The warning is shown and then the port is closed.
            MainFormProxy.ShowWarn("Mega Link firmware newer than DUCX.  DUCX must be upgraded before it can be used with this unit.");
            ActionDisconnect();
        }

        /***************************************************************************************/
        // Properties
        /***************************************************************************************/
        
        public bool Running
        {
            get { return prvRunning; }
            set { prvRunning = value; }
        }

        public bool Shutdown
        {
            get { return prvShutdown; }
            set { prvShutdown = value; }
        }
        
        /// <summary>
        /// Public and settable. Null means no port is open, and ActionConnect, ActionPingDevice,
        /// ActionDisconnect and ActionWriteMessage all test for it.
        /// </summary>
        public PortHandler SerialPort
        {
            get { return prvPortHandler; }
            set { prvPortHandler = value; }
        }

        private MainFormProxy MainFormProxy
        {
            // Handlers reach the form through this proxy, apart from the static
            // MainForm.EventLogEntry and the static MainFormProxy.ShowError calls.
            get { return prvParentProxy; }
        }

        private Queue<EventItem> EventQueue
        {
            get { return prvEventQueue; }
        }

        private eSTATE_ID CurrentState
        {
            // Read and written only by the handlers; nothing here locks it, unlike the queue.
            get { return prvCurrentState; }
            set { prvCurrentState = value; }
        }
    }
}
