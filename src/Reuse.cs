using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using ZenlaLin;

namespace Reusecommon
{
    /// <summary>
    /// One register write waiting in the queue of Reuse.AddModbusWrite.
    /// </summary>
    public class TransmitingRegisterInfo
    {
        public int rc;
        public int Addr;
        public int value;
    }

    /// <summary>
    /// Helpers shared by every form: the bus priority, the queue of background writes and the
    /// bilingual message box.
    /// </summary>
    public class Reuse
    {
        /// <summary>
        /// 0, 1 or 2 while a form runs its own bus transfers; 3 means no foreground transfer, so
        /// the queued writes may use the bus.
        /// </summary>
        public static int ModbusRWPriority = 3;
        private static readonly Queue<TransmitingRegisterInfo> writeQueue = new Queue<TransmitingRegisterInfo>();
        private static Thread writeThread;

        /// <summary>
        /// Queues the writes and returns at once; one background thread sends them in order.
        /// </summary>
        public static void AddModbusWrite(List<TransmitingRegisterInfo> list)
        {
            lock (writeQueue)
            {
                foreach (TransmitingRegisterInfo info in list)
                {
                    writeQueue.Enqueue(info);
                }
                if (writeThread == null)
                {
                    writeThread = new Thread(WriteQueueThread);
                    writeThread.IsBackground = true;
                    writeThread.Start();
                }
            }
        }

        /// <summary>
        /// An entry stays at the head of the queue until it is sent, so modbusdelay waits for it.
        /// </summary>
        private static void WriteQueueThread()
        {
            while (true)
            {
                Thread.Sleep(1);
                TransmitingRegisterInfo info;
                lock (writeQueue)
                {
                    if (ModbusRWPriority != 3 || writeQueue.Count == 0)
                    {
                        continue;
                    }
                    info = writeQueue.Peek();
                }
                int ret = ModbusRW.modbusRWcs.WriteRegister(info.rc, info.Addr, info.value);
                int num = 0;
                while (ret != 0 && num <= 3)
                {
                    Thread.Sleep(10);
                    ret = ModbusRW.modbusRWcs.WriteRegister(info.rc, info.Addr, info.value);
                    num++;
                }
                lock (writeQueue)
                {
                    writeQueue.Dequeue();
                }
                if (ret != 0)
                {
                    Reportext("写入失败!", "Write failed!");
                }
            }
        }

        /// <summary>
        /// Called right before a foreground transfer: waits, at most about 100 ms, until the queue
        /// is empty and the bus is free.
        /// </summary>
        public static void modbusdelay()
        {
            for (int i = 0; i < 100; i++)
            {
                lock (writeQueue)
                {
                    if (writeQueue.Count == 0 && ModbusRW.mb_status == (int)ModbusRW.MB_STATUS.MB_FREE)
                    {
                        return;
                    }
                }
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Shows cn when the language is 0 (Chinese) and en when it is 1 (English).
        /// </summary>
        public static void Reportext(string cn, string en)
        {
            switch (global::ZenlaLin.ZenlaLin.language)
            {
                case 0:
                    MessageBox.Show(cn);
                    break;
                case 1:
                    MessageBox.Show(en);
                    break;
            }
        }
    }
}
