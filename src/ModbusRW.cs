/*
 * Acts as a Modbus master that reads and writes holding registers on a numbered station, either
 * over a serial port in RTU framing with a CRC16 trailer or over a TCP socket with a seven-byte
 * header and no CRC. ReadRegister, WriteRegister and WriteMultipleRegister lock the shared static
 * SerialPort, use it when it is open, and otherwise pass the request to the matching socket method
 * (ReadFiles, WriteFiles, WriteMultipleFiles) when sockClient is connected. Every call shares
 * static state: the port, the socket, the baud rate that sizes reply waits, ModbusTimeOut, and
 * mb_status, which most exchanges mark busy before sending and reset to free on most exit paths.
 * ConnectRTU must run before serial calls so the port is open and BdRate is set, and this class
 * never assigns sockClient itself. Results are int codes: SUCCESS (0), UNKOWNERROR (-1), -3 when a
 * wait on the busy flag runs out, and on some paths an ERROR_ constant.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Net.Sockets;



namespace ZenlaLin
{
    class ModbusRW
    {
        /// <summary>
        /// Extra milliseconds added to the reply wait in WriteRegister and WriteMultipleRegister;
        /// ConnectRTU sets it to 50, so it is 0 on an instance that never connected.
        /// </summary>
        private int mb_timeout_txb;
        /// <summary>
        /// Baud rate saved by ConnectRTU and divided into in every serial timeout formula; being
        /// static, it is shared by all instances.
        /// </summary>
        private static int BdRate;

        /// <summary>
        /// Error codes passed to MbError; most failure paths return UNKOWNERROR, but WriteRegister
        /// and Readscope1 return some of these constants directly, so callers should treat any
        /// non-zero result as failure.
        /// </summary>
        public const int SUCCESS = 0;
        public const int ERROR_SENDFAIL = 1;
        public const int ERROR_INVAILDEVICE = 2;
        public const int ERROR_CRCERROR = 3;
        public const int ERROR_MISSDATA = 4;
        public const int ERROR_TIMEOUT = 5;
        public const int ERROR_COMM = 6;
        public const int EXCEPTION_XMLFORMAT = 7;
        public const int EXCEPTION_RESOURCE_ALLOCATION = 8;
        public const int UNKOWNERROR = -1;

        /// <summary>
        /// Shared instance; because the port, socket and status flag are static, any instance
        /// drives the same connection, and only tcpCount and mb_timeout_txb differ per instance.
        /// </summary>
        public static ModbusRW modbusRWcs = new ModbusRW();

        /// <summary>
        /// CloseRTU sets this back to -1, which is also its starting value.
        /// </summary>
        public static int ModbusOpen = -1;

        /// <summary>
        /// Values stored as int in mb_status: serial WriteRegister sets MB_WRITE_BUSY, and the
        /// reads, multi-register writes and TCP single writes set MB_BUSY. The serial reads and
        /// WriteRegister wait only while the flag is MB_WRITE_BUSY, whereas WriteMultipleRegister,
        /// ReadFiles and WriteFiles wait only while it is MB_BUSY.
        /// </summary>
        public enum MB_STATUS
        {
            MB_FREE = 0,
            MB_BUSY,
            MB_WRITE_BUSY 
        };

        /// <summary>
        /// Count of 1 ms polls to wait for a serial reply; each serial method recomputes it from
        /// BdRate just before its wait loop, so a value never carries over between calls.
        /// </summary>
        private static int ModbusTimeOut = 0;
        public static int trafficHandleIsopen = 0;//捕获数据线程是否打开0--未打开，1--捕获数据线程开启
        public static int AllRegister = 1;
        public static ushort[] MbData = new ushort[5120];
        /// <summary>
        /// The single serial port, also used as the lock object by every register and scope method,
        /// so those calls run one at a time even when they end up on the TCP path.
        /// </summary>
        public static SerialPort sp = new SerialPort();
        public static int current_err = 0;
        /// <summary>
        /// Busy flag checked before each exchange. Since the locked methods can't overlap, a
        /// non-free value seen at their start comes from a ReadFiles or WriteFiles call made
        /// directly, or from an earlier call that returned without resetting it; each wait loop
        /// gives up after about 51 one-millisecond sleeps and forces the flag back to MB_FREE.
        /// </summary>
        public static int mb_status = (int)MB_STATUS.MB_FREE;

        public static bool writeAllFlag = true;
        public static List<int> writeAllFlagList = new List<int>();


        /// <summary>
        /// Applies the settings to the shared port and opens it, fixing the read and write timeouts
        /// at 50 ms. It returns SUCCESS, or UNKOWNERROR after calling MbError with ERROR_COMM when
        /// opening fails, or with UNKOWNERROR when a setting is rejected.
        /// </summary>
        public int ConnectRTU(string PortNo, int Bd, int StopBit, int DataBit,string ParityBitstr)
        {
            BdRate=Bd;
            // 50 ms margin that WriteRegister and WriteMultipleRegister add on top of the
            // transmission time.
            mb_timeout_txb = 50;
            try
            {
                // SerialPort setters throw on bad input (for example a non-positive baud rate),
                // and setting PortName on a port that is already open throws, so a second
                // ConnectRTU without CloseRTU ends in the outer catch and returns UNKOWNERROR.
                sp.BaudRate = BdRate;
                sp.DataBits = DataBit;
                sp.PortName = PortNo;
                // A StopBit value other than 1 or 2 leaves the port's current StopBits setting
                // unchanged.
                if (StopBit == 1)
                {
                    sp.StopBits = StopBits.One;
                }
                else if (StopBit == 2)
                {
                    sp.StopBits = StopBits.Two;
                }
               // Any text other than "None", "Odd" or "Even" leaves the parity unchanged; the
               // match is case-sensitive.
               switch (ParityBitstr)
                {
                    case "None":
                        sp.Parity = Parity.None;
                        break;
                    case "Odd":
                        sp.Parity = Parity.Odd;
                        break;
                    case "Even":
                        sp.Parity = Parity.Even;
                        break;
                   default:
                        break;
                 }
               try
               {
                   // These timeouts bound the blocking Read and Write calls; the serial methods
                   // poll BytesToRead before reading, so Read normally finds its bytes already
                   // buffered.
                   sp.ReadTimeout = 50;
                   sp.WriteTimeout = 50;
                   sp.RtsEnable = true; //  RTS
                   // Open throws when the port is missing or held by another process; the inner
                   // catch maps that to ERROR_COMM.
                   sp.Open();
                   if (!sp.IsOpen)
                   {
                       MbError(ERROR_COMM);
                       return UNKOWNERROR;
                   }
               }
               catch (Exception)
               {
                   this.MbError(ERROR_COMM);
                   return UNKOWNERROR;
               }

            }
            catch (Exception)
            {
                this.MbError(UNKOWNERROR);
                return UNKOWNERROR;
            }
            return SUCCESS;

            
        }

        /// <summary>
        /// Closes and disposes the shared port and resets ModbusOpen, reporting the outcome as a
        /// text message rather than an int code.
        /// </summary>
        public string CloseRTU()
        {
            try
            {
                sp.Close();
                sp.Dispose();
                ModbusOpen = -1;
                return "关闭成功";
            }
            catch (Exception)
            {
                
                return "关闭失败";
            }
           
        }

        /// <summary>
        /// Reads holding registers over TCP with function 3. The 12-byte request carries tcpCount
        /// as the transaction id, protocol id 0, a length of 6, the unit rc, then the address and
        /// count big-endian. After sending it sleeps 100 ms and makes one Receive call for
        /// readCount*2+9 bytes; for readCount 10 that is 29 bytes: 7 header bytes, function, byte
        /// count, 20 data bytes.
        /// </summary>
        public int ReadFiles(int rc, int RegisterAddr, int readCount, ushort[] dest) 
        {
            try
            {
            byte[] mymssageSend = new byte[12];
            byte[] mymssageReceive;
            int rcvNum = 0;
            if (sockClient != null && sockClient.Connected)
            {
                // Transaction id from tcpCount, high byte first; it advances only after a full
                // reply, so a failed request leaves the id for the next one to reuse.
                mymssageSend[0] = System.Convert.ToByte((tcpCount >> 8) & 0xff);
                mymssageSend[1] = System.Convert.ToByte(tcpCount & 0xff);
                mymssageSend[2] = System.Convert.ToByte(0);
                mymssageSend[3] = System.Convert.ToByte(0);
                mymssageSend[4] = System.Convert.ToByte(0);
                // Length field 6 counts the unit byte plus the five PDU bytes that follow it.
                mymssageSend[5] = System.Convert.ToByte(6);
                // Convert.ToByte throws OverflowException for rc outside 0..255; this line is
                // outside the inner try and the outer catch takes only SocketException, so the
                // exception reaches the caller, where ReadRegister's catch turns it into
                // UNKOWNERROR.
                mymssageSend[6] = System.Convert.ToByte(rc);
                mymssageSend[7] = System.Convert.ToByte(3);
                mymssageSend[8] = System.Convert.ToByte((RegisterAddr >> 8) & 0xff);
                mymssageSend[9] = System.Convert.ToByte(RegisterAddr & 0xff);
                mymssageSend[10] = System.Convert.ToByte((readCount >> 8) & 0xff);
                mymssageSend[11] = System.Convert.ToByte(readCount & 0xff);
                try
                {
                    int tryconnectNum = 0;
                    // Waits up to about 51 ms for another exchange to clear MB_BUSY, then forces
                    // the flag free and returns -3.
                    while (mb_status == (int)MB_STATUS.MB_BUSY)
                    {
                        Thread.Sleep(1);
                        if (tryconnectNum > 50)
                        {
                            mb_status = (int)MB_STATUS.MB_FREE;
                            this.MbError(ERROR_TIMEOUT);
                            return -3;
                        }
                        tryconnectNum++;
                    }
                    mb_status = (int)MB_STATUS.MB_BUSY;
                    sockClient.Send(mymssageSend, mymssageSend.Length, SocketFlags.None);
                    // Set after Send, so this timeout applies only to later sends on the socket.
                    sockClient.SendTimeout = 100;
                    // Fixed pause so the reply is likely complete before the single Receive below.
                    Thread.Sleep(100);
                    rcvNum = readCount * 2 + 9;
                    mymssageReceive = new byte[rcvNum];
                    sockClient.ReceiveBufferSize = rcvNum;
                    // A single Receive call; a reply that arrives in several pieces, or a shorter
                    // exception reply, counts as ERROR_MISSDATA.
                    if (sockClient.Receive(mymssageReceive, rcvNum, SocketFlags.None) < rcvNum)
                    {
                        this.MbError(ERROR_MISSDATA);
                        mb_status = (int)MB_STATUS.MB_FREE;
                        return UNKOWNERROR;
                    }
                    else
                    {
                        // The copy count is the reply's byte count at index 8 divided by 2, not
                        // readCount; a byte count of 20 fills dest[0..9] from bytes 9..28, so dest
                        // must be at least that long.
                        for (int i = 0; i < (mymssageReceive[8] / 2); i++)
                        {
                            dest[i] = System.Convert.ToUInt16((mymssageReceive[9 + i * 2] << 8) | mymssageReceive[10 + i * 2]);
                        }

                    }
                    // ushort wraps from 65535 back to 0, matching the two-byte field in the
                    // header.
                    tcpCount++;
                }
                catch (Exception)
                {
                    this.MbError(ERROR_TIMEOUT);
                    mb_status = (int)MB_STATUS.MB_FREE;
                    return UNKOWNERROR;
                }
            }
            else
            {
                this.MbError(ERROR_COMM);
                mb_status = (int)MB_STATUS.MB_FREE;
                return UNKOWNERROR;
            }
            }
            catch (SocketException)
            {

                this.MbError(ERROR_TIMEOUT);
                mb_status = (int)MB_STATUS.MB_FREE;
                return UNKOWNERROR;
            }
            mb_status = (int)MB_STATUS.MB_FREE;
            return SUCCESS;
        }


        /// <summary>
        /// Writes one register over TCP with function 6, using the same 12-byte frame as ReadFiles
        /// with the value in bytes 10 and 11. After a 100 ms pause it reads 12 bytes and requires
        /// them to equal the request exactly, transaction id included; any differing byte is
        /// reported as ERROR_CRCERROR and returns UNKOWNERROR.
        /// </summary>
        public int WriteFiles(int rc, int RegisterAddr, short value)
        {
            try
            {
            byte[] mymssageSend = new byte[12];
            byte[] mymssageReceive;
            int rcvNum = 0;
            if (sockClient != null && sockClient.Connected)
            {
                mymssageSend[0] = System.Convert.ToByte((tcpCount >> 8) & 0xff);
                mymssageSend[1] = System.Convert.ToByte(tcpCount & 0xff);
                mymssageSend[2] = System.Convert.ToByte(0);
                mymssageSend[3] = System.Convert.ToByte(0);
                mymssageSend[4] = System.Convert.ToByte(0);
                mymssageSend[5] = System.Convert.ToByte(6);
                mymssageSend[6] = System.Convert.ToByte(rc);
                mymssageSend[7] = System.Convert.ToByte(6);
                mymssageSend[8] = System.Convert.ToByte((RegisterAddr >> 8) & 0xff);
                mymssageSend[9] = System.Convert.ToByte(RegisterAddr & 0xff);
                // The shift sign-extends a negative short, but masking keeps only the low byte, so
                // -1 goes out as 0xFF 0xFF.
                mymssageSend[10] = System.Convert.ToByte((value >> 8) & 0xff);
                mymssageSend[11] = System.Convert.ToByte(value & 0xff);
                try
                {
                    int tryconnectNum = 0;
                    // Same wait as ReadFiles: about 51 ms on MB_BUSY, then -3 with the flag forced
                    // free.
                    while (mb_status == (int)MB_STATUS.MB_BUSY)
                    {
                        Thread.Sleep(1);
                        if (tryconnectNum > 50)
                        {
                            mb_status = (int)MB_STATUS.MB_FREE;
                            this.MbError(ERROR_TIMEOUT);
                            return -3;
                        }
                        tryconnectNum++;
                    }
                    mb_status = (int)MB_STATUS.MB_BUSY;
                    sockClient.Send(mymssageSend, mymssageSend.Length, SocketFlags.None);
                    sockClient.SendTimeout = 100;
                    Thread.Sleep(100);
                    rcvNum = 12;
                    mymssageReceive = new byte[rcvNum];
                    sockClient.ReceiveBufferSize = rcvNum;
                    if (sockClient.Receive(mymssageReceive, rcvNum, SocketFlags.None) < rcvNum)
                    {
                        this.MbError(ERROR_MISSDATA);
                        mb_status = (int)MB_STATUS.MB_FREE;
                        return UNKOWNERROR;
                    }
                    else
                    {
                        // An echo check in place of a CRC, since this framing carries none.
                        for (int i = 0; i < 12; i++)
                        {
                            if (mymssageReceive[i] != mymssageSend[i])
                            {
                                this.MbError(ERROR_CRCERROR);
                                mb_status = (int)MB_STATUS.MB_FREE;
                                return UNKOWNERROR;
                            }
                        }
                    }
                    tcpCount++;
                }
                catch (SocketException)
                {
                    this.MbError(ERROR_TIMEOUT);
                    mb_status = (int)MB_STATUS.MB_FREE;
                    return UNKOWNERROR;
                }
            }
            else
            {
                this.MbError(ERROR_COMM);
                mb_status = (int)MB_STATUS.MB_FREE;
                return UNKOWNERROR;
            }
            }
            catch (Exception)
            {
                this.MbError(ERROR_TIMEOUT);
                mb_status = (int)MB_STATUS.MB_FREE;
                return UNKOWNERROR;
            }
            mb_status = (int)MB_STATUS.MB_FREE;
            return SUCCESS;
        }

        /// <summary>
        /// Writes writeCount registers over TCP with function 0x10. The frame is 13+2n bytes and
        /// the header length is 2n+7 (unit, function, address, count, byte count, data); for n=3
        /// the frame is 19 bytes, the length is 13 and the byte count is 6. Unlike the other socket
        /// methods, it neither checks nor sets mb_status and does not sleep, and it checks the
        /// 12-byte reply only for length.
        /// </summary>
        public int WriteMultipleFiles(int rc, int RegisterAddr, int writeCount, short[] data)
        {
            //发送标准功能码0x10
            try
            {
                byte[] mymssageSend = new byte[13 + (writeCount << 1)];
                byte[] mymssageReceive;
                int rcvNum = 0;
                if (sockClient != null && sockClient.Connected)
                {
                    sp.ReadTimeout = 100;
                    mymssageSend[0] = System.Convert.ToByte((tcpCount >> 8) & 0xff);
                    mymssageSend[1] = System.Convert.ToByte(tcpCount & 0xff);
                    mymssageSend[2] = System.Convert.ToByte(0);
                    mymssageSend[3] = System.Convert.ToByte(0);
                    mymssageSend[4] = System.Convert.ToByte((((writeCount << 1) + 7) >> 8) & 0xff);
                    mymssageSend[5] = System.Convert.ToByte(((writeCount << 1) + 7) & 0xff);
                    mymssageSend[6] = System.Convert.ToByte(rc);
                    mymssageSend[7] = System.Convert.ToByte(0x10);
                    mymssageSend[8] = System.Convert.ToByte((RegisterAddr >> 8) & 0xff);
                    mymssageSend[9] = System.Convert.ToByte(RegisterAddr & 0xff);
                    mymssageSend[10] = System.Convert.ToByte((writeCount >> 8) & 0xff);
                    mymssageSend[11] = System.Convert.ToByte(writeCount & 0xff);
                    // Byte count of the data; Convert.ToByte throws for writeCount above 127 (256
                    // no longer fits), and the outer catch turns that into UNKOWNERROR.
                    mymssageSend[12] = System.Convert.ToByte(writeCount << 1);
                    for (int i = 0; i < writeCount; i++)
                    {
                        // Each short is sent high byte first.
                        mymssageSend[13+2*i] = (byte)((data[i] >> 8) & 0xff);
                        mymssageSend[14+2*i] = (byte)(data[i] & 0xff);
                    }
                    try
                    {
                        sockClient.Send(mymssageSend, mymssageSend.Length, SocketFlags.None);
                        sockClient.SendTimeout = 200;
                        rcvNum = 12;
                        mymssageReceive = new byte[rcvNum];
                        sockClient.ReceiveBufferSize = rcvNum;
                        // Only the length of the reply is checked; its contents are not compared
                        // with the request.
                        if (sockClient.Receive(mymssageReceive, rcvNum, SocketFlags.None) < rcvNum)
                        {
                            this.MbError(ERROR_MISSDATA);
                            return UNKOWNERROR;
                        }
                        // The transaction id advances only when the reply had at least 12 bytes.
                        tcpCount++;
                    }
                    catch (SocketException)
                    {
                        this.MbError(ERROR_TIMEOUT);
                        return UNKOWNERROR;
                    }
                }
                else
                {
                    this.MbError(ERROR_COMM);
                    return UNKOWNERROR;
                }
            }
            catch (Exception)
            {
                this.MbError(ERROR_TIMEOUT);
                return UNKOWNERROR;
            }

            return SUCCESS;
        }

        //Modbus RTU CRC16计算 MsgBytes待计算CRC的数据  DataLen数据的长度 called by ReadRegister, WriteRegister, WriteMultipleRegister and Readscope1
        private UInt16 CRC16(byte[] MsgBytes, UInt16 DataLen)
        {
            // Standard Modbus CRC-16 with start value 0xFFFF and reflected polynomial 0xA001,
            // processing DataLen bytes from index 0, so DataLen must not exceed the array length.
            // For the frame 01 03 00 00 00 01 it yields 0x0A84, which the callers append low byte
            // first as 84 0A.
            UInt16 crc;
            UInt16 i;
            UInt16 bit;
            crc = 0xFFFF;
            for (i = 0; i < DataLen; i++)
            {
                // XORs the next byte into the low half of the register before the eight shift
                // steps.
                crc = (UInt16)(MsgBytes[i] ^ crc);

                // Each step shifts right once and applies the polynomial when the bit shifted out
                // was 1.
                for (bit = 0; bit < 8; bit++)
                    if ((crc & 0x0001) != 0)
                    {
                        crc >>= 1;
                        crc ^= 0xA001;
                    }
                    else
                    {
                        crc >>= 1;
                    }

            }
            return crc;
        }

        /// <summary>
        /// Reads readCount holding registers (function 3) from station rc into dest, over the
        /// serial port when it is open and otherwise over the TCP socket. It returns SUCCESS, -1 on
        /// a bad count, reply or error, and -3 when the bus stays write-busy too long.
        /// </summary>
        public int ReadRegister(int rc, int RegisterAddr, int readCount, ushort[] dest)
        {
            //rc 为站号
            lock (sp)
            {

                try
                {
                    
                        // The serial path wins whenever the port is open; the socket is used only
                        // when it is closed.
                        if (sp.IsOpen)
                        {
                            byte[] ts = new byte[256];
                            byte[] ts2 = new byte[256];
                            //Modbus RTU 主机发送 Start 数据指令

                            Int16 masterR;
                            int rcvNum = 0;
                            // Counts above 123 are rejected before any state changes; the largest
                            // reply, 123*2+5 = 251 bytes, fits the 256-byte buffers.
                            if (readCount > 123)
                            {
                                return UNKOWNERROR;     
                            }
                            ts[0] = System.Convert.ToByte(rc);
                            ts[1] = System.Convert.ToByte(3);
                            ts[2] = System.Convert.ToByte((RegisterAddr >> 8) & 0xff);
                            ts[3] = System.Convert.ToByte(RegisterAddr & 0xff);
                            ts[4] = System.Convert.ToByte((readCount >> 8) & 0xff);
                            ts[5] = System.Convert.ToByte(readCount & 0xff);
                            // CRC over the first six bytes, placed low byte first at ts[6] and
                            // high byte at ts[7].
                            masterR = (Int16)CRC16(ts, 6);
                            ts[6] = System.Convert.ToByte(masterR & 0xff);
                            ts[7] = System.Convert.ToByte((masterR >> 8) & 0xff);
                            int tryconnectNum = 0;

                            // Waits only for a pending single write (MB_WRITE_BUSY); after about
                            // 51 polls it forces the flag free and returns -3.
                            while (mb_status == (int)MB_STATUS.MB_WRITE_BUSY)           //等待发送完成
                            {
                                Thread.Sleep(1);
                                if (tryconnectNum > 50)
                                {
                                    mb_status = (int)MB_STATUS.MB_FREE;
                                    return -3;     
                                }
                                tryconnectNum++;
                            }

                            mb_status = (int)MB_STATUS.MB_BUSY;
                            // Drops stale bytes so that BytesToRead afterwards counts only this
                            // reply, which the exact-length wait below depends on.
                            if (sp.BytesToRead != 0)
                            {
                                try
                                {
                                    sp.DiscardInBuffer();
                                }
                                catch (Exception)
                                {
                                    //操作的时间比较长，串口意外关闭，
                                    this.MbError(ERROR_TIMEOUT);
                                    return UNKOWNERROR;  
                                }
                            }
                            try
                            {
                                sp.Write(ts, 0, 8);
                            }
                            catch (Exception ex)
                            {
                                this.MbError(ERROR_SENDFAIL);
                                mb_status = (int)MB_STATUS.MB_FREE;
                                Console.WriteLine(ex.Message);
                                return UNKOWNERROR;
                            }
                            //计算接收字节数rcvNum
                            rcvNum = readCount * 2 + 5;
                            // Transmission time of 80 bit times plus 10 bits per reply byte, plus
                            // 1000 ms. At 9600 baud with rcvNum 25: (80+250)/9600 s = 34.375 ms,
                            // plus 1000, so 1034 polls of at least 1 ms each.
                            ModbusTimeOut = (int)(((double)(80 + rcvNum * 10) / BdRate) * 1000 + 1000);
                            //等待便接收响应数据
                            tryconnectNum = 0;
                            for (; tryconnectNum < ModbusTimeOut; tryconnectNum++)
                            {
                                Thread.Sleep(1);
                                // Stops only on an exact byte count, so a short exception reply or
                                // surplus bytes run to the timeout and fail below.
                                if (sp.BytesToRead == rcvNum)
                                break;
                            }

                            if (sp.BytesToRead != rcvNum) //错误判断
                            {
                                this.MbError(ERROR_TIMEOUT);
                                mb_status = (int)MB_STATUS.MB_FREE;
                                return UNKOWNERROR;
                            }

                            sp.Read(ts2, 0, sp.BytesToRead);

                            // Station check first, then CRC, then function code; a CRC or function
                            // mismatch returns -1 without calling MbError.
                            if (ts2[0] != ts[0])
                            {
                                this.MbError(ERROR_INVAILDEVICE);
                                mb_status = (int)MB_STATUS.MB_FREE;
                                return UNKOWNERROR;
                            }
                            masterR = (Int16)this.CRC16(ts2, (UInt16)(rcvNum - 2));
                            // The received CRC is stored low byte first, so the high byte of the
                            // computed value must match the last byte.
                            if (ts2[rcvNum - 1] != ((masterR >> 8) & 0xff) || (ts2[rcvNum - 2] != (masterR & 0xff)))	//CRC错误
                            {
                                mb_status = (int)MB_STATUS.MB_FREE;
                                return UNKOWNERROR;
                            }
                            if (ts2[1] != ts[1])
                            {
                                mb_status = (int)MB_STATUS.MB_FREE;
                                return UNKOWNERROR;
                            }
                            // The copy count comes from the byte count in the reply, not from
                            // readCount. dest must hold at least that many entries.
                            for (int i = 0; i < ts2[2] / 2; i++)
                            {
                                dest[i] = (UInt16)(((ushort)(ts2[i * 2 + 3] << 8)) | ((ushort)(ts2[i * 2 + 4])));
                            }
                        }
                        else if (sockClient != null && sockClient.Connected)
                        {
                            // The socket method handles the busy flag and its own error reporting.
                            return ReadFiles(rc, RegisterAddr, readCount, dest);
                        }
                    
                }
                catch (Exception ex)
                {
                    // Catches anything from the serial or socket path, including conversion errors
                    // on rc, and returns UNKOWNERROR with the flag freed.
                    Console.WriteLine(ex.Message);
                    this.MbError(UNKOWNERROR);
                    mb_status = (int)MB_STATUS.MB_FREE;
                    return UNKOWNERROR;
                }
                // Also reached when neither the port is open nor the socket connected; SUCCESS is
                // then returned and dest is not touched.
                mb_status = (int)MB_STATUS.MB_FREE;
                return SUCCESS;
            }
        }

        /// <summary>
        /// Writes one register with function 6 over serial, or over TCP through WriteFiles. The
        /// reply must echo all 8 request bytes. The value is sent as its low 16 bits, so 40000 goes
        /// out as 0x9C 0x40, the same bytes WriteFiles gets from its cast to -25536.
        /// </summary>
        public int WriteRegister(int rc, int RegisterAddr, int value)
        {
           
            lock (sp)
            {
                
                try
                {
                    if (sp.IsOpen)
                    {
                        byte[] ts = new byte[400];
                        byte[] ts2 = new byte[400];

                        ts[0] = (byte)rc;
                        ts[1] = 0x06;
                        ts[2] = (byte)((RegisterAddr >> 8) & 0xff);
                        ts[3] = (byte)(RegisterAddr & 0xff);
                        ts[4] = (byte)((value >> 8) & 0xff);
                        ts[5] = (byte)(value & 0xff);

                        UInt16 masterR = this.CRC16(ts, 6);
                        ts[6] = (byte)(masterR & 0xff);
                        ts[7] = (byte)((masterR >> 8) & 0xff);
                        //Modbus RTU 主机发送 Start 数据指令
                        int tryconnectNum = 0;
                        // Waits only while another single write holds MB_WRITE_BUSY; this loop
                        // gives up at 50 polls with -3.
                        while (mb_status == (int)MB_STATUS.MB_WRITE_BUSY)
                        {
                            Thread.Sleep(1);
                            if (tryconnectNum >= 50)
                            {
                                mb_status = (int)MB_STATUS.MB_FREE;
                                return -3;
                            }
                            tryconnectNum++;
                        }

                        // Marks a single write in progress, which makes the serial reads and
                        // Readscope1 wait up to about 51 ms if they see it.
                        mb_status = (int)MB_STATUS.MB_WRITE_BUSY;
                        if (sp.BytesToRead != 0)
                        {
                            sp.DiscardInBuffer();
                        }
                        sp.Write(ts, 0, 8);
                        tryconnectNum = 0;
                        // 160 bit times plus the 50 ms margin: at 9600 baud 16.67 + 50 truncates
                        // to 66 polls.
                        ModbusTimeOut = (int)(160 / ((double)BdRate) * 1000 + mb_timeout_txb);
                        for (; tryconnectNum < ModbusTimeOut; tryconnectNum++)
                        {
                            System.Threading.Thread.Sleep(1);
                            if (sp.BytesToRead == 8)
                                break;
                        }
                        if (sp.BytesToRead != 8) //错误判断
                        {
                            this.MbError(ERROR_TIMEOUT);
                            mb_status = (int)MB_STATUS.MB_FREE;
                            return UNKOWNERROR;
                        }

                        if (sp.BytesToRead == 8)
                        {
                            sp.Read(ts2, 0, sp.BytesToRead);
                            for (UInt16 i = 0; i < 8; i++)
                            {
                                // Any mismatch in the echo returns ERROR_CRCERROR (3) rather than
                                // UNKOWNERROR, so callers testing only for -1 will not see it.
                                if (ts[i] != ts2[i])
                                {
                                    // A different function code gets a message box showing both
                                    // frames as hex.
                                    if (i == 1)
                                    {
                                        byte[] receivedHex = new byte[8];
                                        byte[] sentHex = new byte[8];
                                        for (int j = 0; j < 8; j++)
                                        {
                                            sentHex[j] = ts[j];
                                            receivedHex[j] = ts2[j];
                                        }
                                        // MessageBox.Show is modal, so this thread, still holding
                                        // lock(sp), waits until the box is dismissed, and other
                                        // register calls wait with it.
                                        System.Windows.Forms.MessageBox.Show(String.Format("发送的功能码{0}与接受的功能码{1}不一致", BitConverter.ToString(sentHex), BitConverter.ToString(receivedHex)));
                                    }
                                    this.MbError(ERROR_CRCERROR);
                                    mb_status = (int)MB_STATUS.MB_FREE;
                                    return ERROR_CRCERROR;
                                }
                            }
                        }
                        else
                        {
                            this.MbError(ERROR_MISSDATA);
                            mb_status = (int)MB_STATUS.MB_FREE;
                            return ERROR_MISSDATA;
                        }

                    }
                    else if (sockClient != null && sockClient.Connected)
                    {
                        // The TCP path takes a short; only the low 16 bits of value survive the
                        // cast.
                        return WriteFiles(rc, RegisterAddr, (short)value);
                    }
                }
                catch (TimeoutException ex)
                {
                    Console.WriteLine(ex.Message);
                    this.MbError(ERROR_TIMEOUT);
                    mb_status = (int)MB_STATUS.MB_FREE;
                    return UNKOWNERROR;
                }
                mb_status = (int)MB_STATUS.MB_FREE;
                return SUCCESS;
            }
        }


        /// <summary>
        /// Writes writeCount registers with function 0x10 over serial, or over TCP through
        /// WriteMultipleFiles. The frame is 7 header bytes, 2n data bytes and a 2-byte CRC; for n=3
        /// that is 15 bytes, with sendCount 13 and the CRC at indexes 13 and 14. The 8-byte reply
        /// is checked for station, CRC and function code only.
        /// </summary>
        public int WriteMultipleRegister(int rc, int RegisterAddr, int writeCount, Int16[] data)
        { 
            //发送标准功能码0x10
            lock (sp)
            {
                // Sized before the count check; a writeCount above 123 is rejected on the serial
                // path only, and the TCP path has its own limit of 127.
                byte[] ts = new byte[9 + (writeCount<<1)];
                byte[] ts2 = new byte[8];
                UInt16 masterR;
                byte sendCount = 0;
                try
                {
                    if (sp.IsOpen)
                    {
                        if (writeCount > 123)
                        {
                            return UNKOWNERROR;
                        }
                        ts[0] = (byte)rc;
                        ts[1] = 0x10;
                        ts[2] = (byte)((RegisterAddr >> 8) & 0xff);
                        ts[3] = (byte)(RegisterAddr & 0xff);
                        ts[4] = (byte)((writeCount >> 8) & 0xff);
                        ts[5] = (byte)(writeCount & 0xff);
                        ts[6] = (byte)(writeCount<<1);
                        
                        for (int i = 0; i < writeCount; i++)
                        {
                            ts[7 + 2 * i] = (byte)((data[i] >> 8) & 0xff);
                            ts[8 + 2 * i] = (byte)(data[i] & 0xff);
                        }
                        // Header plus data length, which is the CRC input length and the index of
                        // the first CRC byte.
                        sendCount = (byte)((writeCount << 1) + 7);
                        masterR = this.CRC16(ts, sendCount);
                        ts[sendCount] = (byte)(masterR & 0xff);
                        ts[sendCount + 1] = (byte)((masterR >> 8) & 0xff);

                        //Modbus RTU 主机发送 Start 数据指令
                        int tryconnectNum = 0;
                        // Unlike the other serial methods, this waits on MB_BUSY, and its give-up
                        // path returns UNKOWNERROR instead of -3.
                        while (mb_status == (int)MB_STATUS.MB_BUSY)
                        {
                            Thread.Sleep(1);
                            if (tryconnectNum > 50)
                            {
                                mb_status = (int)MB_STATUS.MB_FREE;
                                return UNKOWNERROR;
                            }
                            tryconnectNum++;
                        }


                        mb_status = (int)MB_STATUS.MB_BUSY;
                        if (sp.BytesToRead != 0)
                        {
                            sp.DiscardInBuffer();
                        }
                        try
                        {
                            sp.Write(ts, 0, sendCount + 2);
                        }
                        catch (Exception)
                        {
                            this.MbError(ERROR_SENDFAIL);
                            mb_status = (int)MB_STATUS.MB_FREE;
                            return UNKOWNERROR;
                        }

                        // Request bit time plus 80 bits plus the margin; for n=3 at 9600 baud,
                        // (130+80)/9600 s is 21.875 ms, plus 50, giving 71, and the loop below
                        // allows five times that, 355 polls.
                        ModbusTimeOut = (int)(((double)(sendCount * 10 + 80) / BdRate) * 1000 + mb_timeout_txb);
                        tryconnectNum = 0;
                        for (short i = 0; i < 5*ModbusTimeOut; i++)
                        {
                            Thread.Sleep(1);
                            if (sp.BytesToRead == 8)
                                break;
                            tryconnectNum++;
                        }
                        if (sp.BytesToRead != 8) //错误判断
                        {
                            this.MbError(ERROR_TIMEOUT);
                            mb_status = (int)MB_STATUS.MB_FREE;
                            return UNKOWNERROR;
                        }

                        if (sp.BytesToRead == 8)
                        {
                            sp.Read(ts2, 0, sp.BytesToRead);
                            // Station check first, then CRC over the first 6 reply bytes, then
                            // function code.
                            if (ts[0] == ts2[0])
                            {
                                masterR = this.CRC16(ts2, 6);

                                if ((byte)(masterR & 0xff) != ts2[6] || (byte)((masterR >> 8) & 0xff) != ts2[7])
                                {
                                    this.MbError(ERROR_CRCERROR);
                                    mb_status = (int)MB_STATUS.MB_FREE;
                                    return UNKOWNERROR;
                                }
                                if (ts2[1] != ts[1])
                                {
                                    mb_status = (int)MB_STATUS.MB_FREE;
                                    return UNKOWNERROR;
                                }
                            }
                            else
                            {
                                this.MbError(ERROR_INVAILDEVICE);
                                mb_status = (int)MB_STATUS.MB_FREE;
                                return UNKOWNERROR;
                            }
                        }
                        else
                        {
                            this.MbError(ERROR_MISSDATA);
                            return UNKOWNERROR;
                        }
                    }
                    else if (sockClient != null && sockClient.Connected)
                    {
                        return WriteMultipleFiles(rc, RegisterAddr, writeCount, data);
                    }
                }
                catch (TimeoutException ex)
                {
                    Console.WriteLine(ex.Message);
                    this.MbError(ERROR_TIMEOUT);
                    return UNKOWNERROR;
                }
                mb_status = (int)MB_STATUS.MB_FREE;
                return SUCCESS;
            }
        }

        /// <summary>
        /// Maps an error code to a message string; any value without a case, including UNKOWNERROR
        /// and codes 7 and 8, falls to the default text.
        /// </summary>
        public string MbError(int errNo)
        {
            switch (errNo)
            {

                case SUCCESS:
                    return "无错误";

                case ERROR_SENDFAIL:
                    return "发送失败";

                case ERROR_INVAILDEVICE:
                    return "无效设备地址";

                case ERROR_CRCERROR:
                    return "校验错误";

                case ERROR_MISSDATA:
                    return "数据丢失";

                case ERROR_TIMEOUT:
                    return "通信超时";

                case ERROR_COMM:
                    return "通信错误";

                default:
                    return "未知错误";
            }
        }

        /// <summary>
        /// Serial-only exchange with function 0x7F that fills bits[0..127] from a 137-byte reply.
        /// The request carries only the low byte of RegisterAddr and a fixed 0x0080 in bytes 4 and
        /// 5. The reply is checked by station byte and a 16-bit sum of its first 135 bytes, not by
        /// CRC16. When the port is closed, nothing is sent and SUCCESS is returned with bits
        /// unchanged.
        /// </summary>
        public int Readscope1(int rc, int RegisterAddr, byte[] bits)
        {
            //rc 为站号
            lock (sp)
            {

                try
                {

                    if (sp.IsOpen)
                    {
                        byte[] ts = new byte[8];
                        byte[] ts2 = new byte[137];
                        //Modbus RTU 主机发送 Start 数据指令
                        Int16 masterR;
                        int rcvNum = 137;
                        ts[0] = System.Convert.ToByte(rc);
                        ts[1] = 0x7F;
                        ts[2] = System.Convert.ToByte(0x00);
                        ts[3] = System.Convert.ToByte(RegisterAddr & 0xff);
                        ts[4] = System.Convert.ToByte(0);
                        ts[5] = System.Convert.ToByte(0x80);
                        masterR = (Int16)CRC16(ts, 6);
                        ts[6] = System.Convert.ToByte(masterR & 0xff);
                        ts[7] = System.Convert.ToByte((masterR >> 8) & 0xff);

                        int tryconnectNum = 0;
                        // Waits only on MB_WRITE_BUSY, like ReadRegister; it gives up with -3
                        // after about 51 polls.
                        while (mb_status == (int)MB_STATUS.MB_WRITE_BUSY)           //等待发送完成
                        {
                            Thread.Sleep(1);
                            if (tryconnectNum > 50)
                            {
                                mb_status = (int)MB_STATUS.MB_FREE;
                                System.Console.WriteLine(-3);
                                return -3;
                            }
                            tryconnectNum++;
                        }

                        if (sp.BytesToRead != 0)
                        {

                            sp.DiscardInBuffer();
                        }

                        // Here the flag is set after the input buffer is cleared, the reverse of
                        // ReadRegister's order.
                        mb_status = (int)MB_STATUS.MB_BUSY;
                        try
                        {
                            sp.Write(ts, 0, 8);
                        }
                        catch (Exception)
                        {
                            this.MbError(ERROR_SENDFAIL);
                            mb_status = (int)MB_STATUS.MB_FREE;
                            System.Console.WriteLine(UNKOWNERROR);
                            return UNKOWNERROR;
                        }
                        // Transmission time for 137 bytes with no fixed margin: at 9600 baud
                        // 1370/9600 s is about 142.7 ms, truncated to 142, and the loop allows
                        // twice that, 284 polls.
                        ModbusTimeOut = (int)(((double)(rcvNum * 10) / BdRate) * 1000);

                        tryconnectNum = 0;
                        for (; tryconnectNum < 2*ModbusTimeOut; tryconnectNum++)
                        {
                            System.Threading.Thread.Sleep(1);
                            if (sp.BytesToRead == rcvNum)
                                break;
                        }
                        if (sp.BytesToRead != rcvNum)  //错误判断
                        {
                            this.MbError(ERROR_TIMEOUT);
                            mb_status = (int)MB_STATUS.MB_FREE;
                            return UNKOWNERROR;
                        }

                        sp.Read(ts2, 0, sp.BytesToRead);
                        // Writes both frames to the console as hex for tracing.
                        System.Console.WriteLine(BitConverter.ToString(ts));
                        System.Console.WriteLine(BitConverter.ToString(ts2));
                        // Returns ERROR_INVAILDEVICE (2) directly rather than UNKOWNERROR.
                        if (ts2[0] != ts[0])
                        {
                            this.MbError(ERROR_INVAILDEVICE);
                            mb_status = (int)MB_STATUS.MB_FREE;
                            return ERROR_INVAILDEVICE;
                        }
                        int temp = 0;
                        // Sums bytes 0..134; the sum can exceed 32767 (at most 135*255 = 34425),
                        // but the cast to short keeps the low 16 bits, so 34425 (0x8679) still
                        // compares as 0x86 and 0x79.
                        for (int i = 0; i < (ts2.Length - 2); i++)
                        {
                            temp += ts2[i];
                        }
                        masterR=(short)temp;
                        // The checksum is stored low byte at index 135 and high byte at 136; for
                        // example, a sum of 0x0087 expects 0x87 then 0x00.
                        if (ts2[rcvNum - 1] != ((masterR >> 8) & 0xff) || (ts2[rcvNum - 2] != (masterR & 0xff)))	//校验错误
                        {
                            this.MbError(ERROR_CRCERROR);
                            mb_status = (int)MB_STATUS.MB_FREE;
                            return ERROR_CRCERROR;
                        }

                        // Data starts after the first 7 reply bytes and ends just before the
                        // checksum; bits must hold at least 128 entries.
                        for (int i = 0; i < 128; i++)
                        {
                            bits[i] = ts2[7 + i];
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    this.MbError(UNKOWNERROR);
                    mb_status = (int)MB_STATUS.MB_FREE;
                    return UNKOWNERROR;
                }
                mb_status = (int)MB_STATUS.MB_FREE;
                return SUCCESS;
            }
        }

        /// <summary>
        /// Connection used by every TCP method; the register methods send over it only when the
        /// serial port is closed and Connected is true.
        /// </summary>
        public static System.Net.Sockets.Socket sockClient = null;

        /// <summary>
        /// Transaction id for TCP frames; it starts at 0 on each instance and is advanced only by
        /// successful TCP exchanges.
        /// </summary>
        private ushort tcpCount;
    }
}
