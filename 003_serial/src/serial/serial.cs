/*
 * Exposes a serial port as a thin facade: each public method of Serial forwards to the SerialImpl
 * held in pimpl_, which does the real work and keeps all state. ScopedReadLock and ScopedWriteLock
 * take one of the impl's two monitors when constructed and release it in Dispose. Wrapping several
 * calls in a using block therefore keeps out other threads that take the same lock until the block
 * ends. The read and write locks are separate objects, so one thread can read while another
 * writes.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

#pragma warning disable 1591

namespace serial
{
    public partial class Serial
    {
        /*
         *  @brief  Aquire read lock on construction, release on disposal.
         *  Made available for users in case they want to do multiple operations
         *  on the serial port that should not be interrupted by other threads
         *  that might be using the same object.
         */
        public class ScopedReadLock : IDisposable
        {
            /*
             *  @brief  Constructor that furthermore locks the pimpl
             */
            public ScopedReadLock(SerialImpl pimpl)
            {
                this.pimpl = pimpl;
                // The lock is taken inside the constructor, so it is held as soon as the object
                // exists; Monitor is reentrant, so one thread may nest these objects.
                this.pimpl.readLock();
            }

            /*
             *  @brief  Releases the lock
             */
            public void Dispose()
            {
                // Monitor.Exit must run on the thread that took the lock, and one Dispose per
                // constructor keeps enter and exit counts matched.
                pimpl.readUnlock();
            }

            private SerialImpl pimpl;
        };

        /// <summary>
        /// Same pattern as ScopedReadLock but on the write monitor, which is a separate object, so
        /// holding one does not block the other.
        /// </summary>
        public class ScopedWriteLock : IDisposable
        {
            /*
             *  @brief  Constructor that furthermore locks the pimpl
             */
            public ScopedWriteLock(SerialImpl pimpl)
            {
                this.pimpl = pimpl;
                this.pimpl.writeLock();
            }

            /*
             *  @brief  Releases the lock
             */
            public void Dispose()
            {
                pimpl.writeUnlock();
            }

            private SerialImpl pimpl;
        };

        /// <summary>
        /// Throws InvalidOperationException when already open; the constructor has already opened
        /// the port, so this is only needed after close.
        /// </summary>
        public void open()
        {
            pimpl_.open();
        }

        public void close()
        {
            pimpl_.close();
        }

        /// <summary>
        /// MarshalAs U1 only affects how the bool is marshalled as one byte across interop; managed
        /// callers see an ordinary bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool isOpen()
        {
            return pimpl_.isOpen();
        }

        public UInt32 available()
        {
            return pimpl_.available();
        }

        public void waitReadable()
        {
            pimpl_.waitReadable();
        }

        public void waitByteTimes(UInt32 count)
        {
            pimpl_.waitByteTimes(count);
        }

        /// <summary>
        /// buffer must point to at least size writable bytes; fewer may come back when the read
        /// timeout runs out, and with all-zero timeouts only bytes already waiting are returned.
        /// </summary>
        public unsafe UInt32 read(byte* buffer, UInt32 size)
        {
            return pimpl_.read(buffer, size);
        }

        public unsafe UInt32 write(byte* data, UInt32 length)
        {
            return pimpl_.write(data, length);
        }

        /// <summary>
        /// Only stored; it is read by later read, write and waitReadable calls and does not touch
        /// the port settings.
        /// </summary>
        public void setTimeout(Timeout timeout)
        {
            pimpl_.setTimeout(timeout);
        }

        public Timeout getTimeout()
        {
            return pimpl_.getTimeout();
        }

        /// <summary>
        /// Stores the value and reconfigures the port at once when it is open; a rate not in the
        /// supported table throws ArgumentException.
        /// </summary>
        public void setBaudrate(UInt32 baudrate)
        {
            pimpl_.setBaudrate(baudrate);
        }

        public uint getBaudrate()
        {
            return pimpl_.getBaudrate();
        }

        public void setBytesize(bytesize_t bytesize)
        {
            pimpl_.setBytesize(bytesize);
        }

        public bytesize_t getBytesize()
        {
            return pimpl_.getBytesize();
        }

        public void setParity(parity_t parity)
        {
            pimpl_.setParity(parity);
        }

        public parity_t getParity()
        {
            return pimpl_.getParity();
        }

        public void setStopbits(stopbits_t stopbits)
        {
            pimpl_.setStopbits(stopbits);
        }

        public stopbits_t getStopbits()
        {
            return pimpl_.getStopbits();
        }

        public void setFlowcontrol(flowcontrol_t flowcontrol)
        {
            pimpl_.setFlowcontrol(flowcontrol);
        }

        public flowcontrol_t getFlowcontrol()
        {
            return pimpl_.getFlowcontrol();
        }

        /// <summary>
        /// The duration is divided by four before it is handed to tcsendbreak.
        /// </summary>
        public void sendBreak(int duration)
        {
            pimpl_.sendBreak(duration);
        }

        public void setBreak(bool level = true)
        {
            pimpl_.setBreak(level);
        }

        public void setRTS(bool level = true)
        {
            pimpl_.setRTS(level);
        }

        public void setDTR(bool level = true)
        {
            pimpl_.setDTR(level);
        }

        /// <summary>
        /// Blocks with no timeout until a modem line changes, then returns true; failures surface
        /// as exceptions, not as false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool waitForChange()
        {
            return pimpl_.waitForChange();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool getCTS()
        {
            return pimpl_.getCTS();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool getDSR()
        {
            return pimpl_.getDSR();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool getRI()
        {
            return pimpl_.getRI();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool getCD()
        {
            return pimpl_.getCD();
        }
    }
}
#pragma warning restore 1591
