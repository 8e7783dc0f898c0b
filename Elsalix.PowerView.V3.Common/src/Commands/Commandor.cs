/*
 * Runs instrument commands one at a time over a port. Commands wait in a shared queue, and the
 * head of the queue is the command in progress. A background loop sends that command, feeds it the
 * bytes the port delivers and moves on when it reports completion. Port data lands in a receive
 * buffer and resets a watchdog; if the watchdog expires before the command finishes, its timeout
 * callback runs and it stays at the head to be sent again. Completion is signalled through
 * RaiseCommandFinished, whose own handler runs the finish callbacks, dequeues the command and
 * starts the next one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Timer = System.Timers.Timer;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class Commandor : AsyncProcessor
    {
        private readonly PortWrapper _port;
        private readonly BinaryQueue _receiveBuffer;
        /// <summary>
        /// True from sending a command's text until its completion or timeout; while it is false,
        /// the loop sends the head command.
        /// </summary>
        private bool _isExecuting;

        public event EventHandler<CommandFinishedEventArgs> RaiseCommandFinished;

        public Queue<ICommand> CommandQueue { get; }

        public EventHandler TransferProgressEvt { get; set; }

        public Commandor(PortWrapper port, Queue<ICommand> commandQueue, BinaryQueue queue) : base(
            "Command executor", GetWatchdogTime(port))
        {
            _port = port;
            WatchdogTimeMs = GetWatchdogTime(port);
            CommandQueue = commandQueue;
            _receiveBuffer = queue;

            AttachHandlers();
        }

        private void OnRaiseCommandFinished(CommandFinishedEventArgs e)
        {
            RaiseCommandFinished?.Invoke(this, e);
        }

        /// <summary>
        /// Runs synchronously inside the loop pass that detected completion. Finish callbacks run
        /// before the dequeue, so the finished command is still at the head while they execute.
        /// </summary>
        private void CommandFinished(object sender, CommandFinishedEventArgs e)
        {
            _isExecuting = false;
            CurrentCommand.TriggerFinishCallbacks();
            SetNextCommand();
            if (CurrentCommand != null)
            {
                ExecuteCurrentCommand();
            }
        }

        /// <summary>
        /// Watchdog period in milliseconds: 5000 for USB, 15000 for Bluetooth or Wi-Fi serial
        /// links, and 10000 for any other connection type.
        /// </summary>
        private static int GetWatchdogTime(PortWrapper port)
        {
            switch (port.CommunicationParameters.ActualCommunicationType)
            {
                case ConnectionType.USB:
                    return 5000;
                case ConnectionType.COM_BLUETOOTH:
                case ConnectionType.COM_WIFI:
                    return 15000;
                default:
                    return 10000;
            }
        }

        private void AttachHandlers()
        {
            _port.DataReceived += _port_DataReceived;
            RaiseCommandFinished += CommandFinished;
        }

        private void DetachHandlers()
        {
            _port.DataReceived -= _port_DataReceived;
            RaiseCommandFinished -= CommandFinished;
        }

        private void _port_DataReceived(object sender, DataReceivedEventArgs e)
        {
            // Every chunk is buffered, but only a non-empty one counts as activity for the
            // watchdog.
            _receiveBuffer.Enqueue(e.DataReceived);
            if (e.DataReceived.Length > 0)
            {
                ResetWatchdogTimer();
            }
        }

        protected override void MainLoopBody()
        {
            if (!_port.ReadyToSendReceive)
            {
                return;
            }

            if (CurrentCommand == null)
            {
                return;
            }

            if (!_isExecuting)
            {
                ExecuteCurrentCommand();
            }
            else
            {
                // Outgoing payload is written before incoming bytes are handed over, with at most
                // one dequeued batch per pass.
                if (CurrentCommand is ITxCommand command)
                {
                    UploadDataCommand(command);
                }

                // Drains the whole receive buffer each pass, so the command sees all bytes that
                // arrived since the previous pass.
                CurrentCommand.HandleReceivedBytes(_receiveBuffer.DequeueAll());

                OnUpdateProgressCallback();

                if (CurrentCommand.IsFinished())
                {
                    OnRaiseCommandFinished(new CommandFinishedEventArgs(CurrentCommand));
                }
            }
        }

        private void UploadDataCommand(ITxCommand command)
        {
            // Nothing is written when the command is not ready or has no queued bytes.
            if (!command.IsReady())
            {
                return;
            }

            var queueData = command.DequeueData().ToArray();
            if (!queueData.Any())
            {
                return;
            }
            WritePort(queueData);
        }

        private void WritePort(System.Collections.Generic.IEnumerable<byte> dequeueData)
        {
            _port.Write(dequeueData.ToArray());
        }

        private ICommand CurrentCommand
        {
            get
            {
                lock (CommandQueue)
                {
                    if(CommandQueue.Count == 0)
                    {
                        return null;
                    }
                    return CommandQueue.Peek();
                }
            }
        }

        private void SetNextCommand()
        {
            lock (CommandQueue)
            {
                if (CommandQueue.Count > 0)
                {
                    CommandQueue.Dequeue();
                }
            }
        }

        private void ExecuteCurrentCommand()
        {
            _isExecuting = true;
            // Discards bytes received before this send, so they are not handed to the new command.
            _receiveBuffer.Clear();
            WritePort(CurrentCommand.GetCommand());
        }

        protected override void OnWatchdogTimeout()
        {
            if (CurrentCommand == null)
            {
                ResetWatchdogTimer();
            }
            else
            {
                // A finished command is left for the loop to complete instead of being timed out.
                if (CurrentCommand.IsFinished())
                {
                    ResetWatchdogTimer();
                    return;
                }
                // The command is not dequeued here, so clearing the flag makes the next loop pass
                // send it again.
                CurrentCommand.TriggerTimeoutCallback();
                _isExecuting = false;
                ResetWatchdogTimer();
            }
        }

        private void OnUpdateProgressCallback()
        {
            TransferProgressEvt?.Invoke(CurrentCommand, EventArgs.Empty);
        }

        protected override bool ShouldStopRunning => false;

        public override int WatchdogTimeMs { get; }

        public override void Dispose()
        {
            base.Dispose();
            DetachHandlers();
        }

        public void StartCommandor()
        {
            if (!IsRunning)
            {
                StartAsyncProcessor();
            }
        }

        public void EnqueueCommand(ICommand command)
        {
            lock (CommandQueue)
            {
                CommandQueue.Enqueue(command);
            }
        }
    }

    public class CommandFinishedEventArgs : EventArgs
    {
        public ICommand Command { get; private set; }
        public CommandFinishedEventArgs(ICommand command)
        {
            Command = command;
        }
    }
}
