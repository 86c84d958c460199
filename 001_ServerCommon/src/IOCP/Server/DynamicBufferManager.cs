/*
 * A growable byte buffer whose first DataCount bytes hold pending data. WriteBuffer appends and
 * enlarges the array when space runs short, Clear(count) drops consumed bytes from the front, and
 * GetReserveCount reports the free tail.
 */
using System;

namespace IOCP.Server
{
    public class DynamicBufferManager
    {
        byte[] m_buffer;
        int m_dataCount;

        public byte[] Buffer
        {
            get { return this.m_buffer; }
            set { this.m_buffer = value; }
        }

        public int DataCount
        {
            get { return this.m_dataCount; }
            set { this.m_dataCount = value; }
        }

        public DynamicBufferManager(int bufferSize)
        {
            this.DataCount = 0;
            this.Buffer = new byte[bufferSize];
        }

        public int GetDataCount()
        {
            return this.DataCount;
        }//获取我们当前缓存的大小

        /// <summary>
        /// Free space after the valid data: a 16-byte array with DataCount 10 has 6 bytes left.
        /// </summary>
        public int GetReserveCount()
        {
            return this.Buffer.Length - this.DataCount; //缓存区的大小减去数据区的大小
        }


        public void Clear() //这个也是在消息已经处理后使用的，连同这个消息一块清除，
        {
            this.DataCount = 0;
        }

        /// <summary>
        /// Drops the first count bytes and shifts the rest down. With DataCount 10 and count 4,
        /// bytes 4..9 move to 0..5 and DataCount becomes 6; a count at or above DataCount just
        /// empties the buffer.
        /// </summary>
        public void Clear(int count)
        {
            if (count >= this.DataCount)
            {
                this.DataCount = 0;
            }
            else
            {
                for (int i = 0; i < this.DataCount - count; i++)
                {
                    this.Buffer[i] = this.Buffer[count + i];
                }

                this.DataCount -= count;
            }
            
        }


        /// <summary>
        /// Only grows the array; a size at or below the current length leaves it unchanged. Only
        /// the DataCount valid bytes are copied into the new array.
        /// </summary>
        public void SetBufferSize(int size)
        {
            if (this.Buffer.Length < size)
            {
                byte[] tempBuffer = new byte[size];
                Array.Copy(this.Buffer, 0, tempBuffer, 0, this.DataCount);
                this.Buffer = tempBuffer;

            }
        }

        public void WriteBuffer(byte[] buffer, int offset, int count)
        {
            if (this.GetReserveCount() >= count)
            {
                Array.Copy(buffer, offset, this.Buffer, this.DataCount, count);
                this.DataCount += count;
            }
            else
            {
                // The new length fits the data exactly: length 8, DataCount 6 and count 5 give 8 +
                // 5 - 2 = 11, which equals 6 + 5, so no spare room remains after a grow.
                int newBufferLen = this.Buffer.Length + count - this.GetReserveCount();
                byte[] tempBuffer = new byte[newBufferLen];
                Array.Copy(this.Buffer, 0, tempBuffer, 0, this.DataCount);
                Array.Copy(buffer, offset, tempBuffer, this.DataCount, count);
                this.DataCount += count;
                this.Buffer = tempBuffer;
            }

           
        }
    }
}
