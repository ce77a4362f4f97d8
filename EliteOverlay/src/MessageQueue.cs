/*
 * Keeps a first-in-first-out list of messages for one screen position, where only the head is
 * timed and shown. Process, called each frame, charges the stopwatch time elapsed since its
 * previous run to the head and drops the head once its time runs out, so later messages wait their
 * turn. Add and PurgeQueue can run on another thread, so list changes go through one lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace EliteOverlay
{
    public class MessageQueue
    {
        private List<Message> _messages;
        private QueuePosition _position;
        private int _scrollTTL;
        private Stopwatch stopwatch;
        private long _lastProcess;
        private string _logfile;
        // Messages are added and purged from the caller's thread while the render thread ages them.
        private readonly object _lock = new object();

        public MessageQueue(QueuePosition thePosition, int theScrollTTL, Stopwatch theStopwatch, string theLogfile)
        {
            _position = thePosition;
            _messages = new List<Message>();
            _scrollTTL = theScrollTTL;
            this.stopwatch = theStopwatch;
            _lastProcess = stopwatch.ElapsedMilliseconds;
            _logfile = theLogfile;
        }

        public void Process()
        {
            lock (_lock)
            try
            {
                long stopWatchMillisecs = stopwatch.ElapsedMilliseconds;

                if (_messages.Count > 0)
                {
                    // Only the head ages; queued messages keep their full TTL until they reach the
                    // front.
                    _messages[0].TTLRemaining = _messages[0].TTLRemaining - (stopWatchMillisecs - _lastProcess);
                    _messages[0].AliveTime = _messages[0].AliveTime + (stopWatchMillisecs - _lastProcess);

                    if (_messages[0].TTLRemaining <= 0) _messages.RemoveAt(0);
                }
                _lastProcess = stopWatchMillisecs;
            }
            catch (Exception ex)
            {
                if (_logfile != "")
                    File.AppendAllLines(_logfile, new List<string>() { "[MessageQueue] Exception " + DateTime.Now.ToString("yyyyMMdd_HHmmss"), ex.Message, ex.StackTrace });
            }
        }

        public void Add(Message theMessage)
        {
            lock (_lock)
            {
                _messages.Add(theMessage);

                // A message added to an empty queue must not be charged the idle time since the
                // last Process.
                if (_messages.Count == 1)
                    _lastProcess = stopwatch.ElapsedMilliseconds;
            }
        }

        public Message GetMessage()
        {
            // Indexing an empty list throws, so callers check Count first.
            lock (_lock)
                return _messages[0];
        }

        public int Count => _messages.Count;

        public void PurgeQueue()
        {
            List<Message> temp = new List<Message>();

            lock (_lock)
            if (_messages.Count > 0)
            {
                temp.Add(_messages[0]);

                // With a 250 ms scroll time, a head shown for 100 ms gets TTL 100, and one shown
                // longer with 3000 ms left is cut to 250 so its slide-out still plays.
                if (temp[0].Scroll)
                {
                    if (temp[0].AliveTime < _scrollTTL) temp[0].TTLRemaining = temp[0].AliveTime;
                    else if (temp[0].TTLRemaining > _scrollTTL) temp[0].TTLRemaining = _scrollTTL;
                }
                else
                {
                    // A zero TTL makes the next Process remove the head.
                    temp[0].TTLRemaining = 0;
                }

                _messages = temp;
            }
        }
    }
}
