// Stand-in for the servo drive: a simulated Modbus slave with 65536 holding registers. It is not
// the drive's firmware; it answers the frames the program sends, on a serial line (one end of a
// socat pty pair) and optionally on Modbus TCP at 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SimDrive
{
    public class SimulatedDrive : IDisposable
    {
        public readonly ushort[] Registers = new ushort[65536];
        public int Station = 1;
        private FileStream line;
        private TcpListener listener;

        /// <summary>
        /// Answers on the serial line at portPath (a pty path) from a background thread.
        /// </summary>
        public void StartSerial(string portPath)
        {
            line = new FileStream(portPath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            Thread thread = new Thread(SerialLoop);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Answers Modbus TCP on 127.0.0.1 at the given port (0 picks a free one); returns the port.
        /// </summary>
        public int StartTcp(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread thread = new Thread(AcceptLoop);
            thread.IsBackground = true;
            thread.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Dispose()
        {
            if (line != null) line.Dispose();
            if (listener != null) listener.Stop();
        }

        private void SerialLoop()
        {
            List<byte> buffer = new List<byte>();
            byte[] chunk = new byte[512];
            try
            {
                int n;
                while ((n = line.Read(chunk, 0, chunk.Length)) > 0)
                {
                    for (int i = 0; i < n; i++) buffer.Add(chunk[i]);
                    byte[] frame;
                    while ((frame = CutFrame(buffer)) != null)
                    {
                        byte[] reply = AnswerRtu(frame);
                        if (reply != null)
                        {
                            line.Write(reply, 0, reply.Length);
                            line.Flush();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The line was closed.
            }
        }

        /// <summary>
        /// Takes one whole frame off the front of the buffer, by the length its function code
        /// gives; an unknown function code drops what is buffered.
        /// </summary>
        private static byte[] CutFrame(List<byte> buffer)
        {
            if (buffer.Count < 2) return null;
            int length;
            switch (buffer[1])
            {
                case 0x03:
                case 0x06:
                case 0x7F:
                    length = 8;
                    break;
                case 0x10:
                    if (buffer.Count < 6) return null;
                    length = 9 + 2 * ((buffer[4] << 8) | buffer[5]);
                    break;
                // A slave that follows the Modbus standard answers an unsupported function code
                // with an exception reply; this stub sends nothing and also drops whatever else
                // was buffered.
                default:
                    buffer.Clear();
                    return null;
            }
            if (buffer.Count < length) return null;
            byte[] frame = buffer.GetRange(0, length).ToArray();
            buffer.RemoveRange(0, length);
            return frame;
        }

        /// <summary>
        /// The reply to one RTU frame, or null when the drive stays silent (another station or a
        /// bad CRC).
        /// </summary>
        public byte[] AnswerRtu(byte[] frame)
        {
            int n = frame.Length;
            ushort crc = Crc16(frame, n - 2);
            if (frame[0] != Station || frame[n - 2] != (crc & 0xff) || frame[n - 1] != (crc >> 8)) return null;
            int addr = (frame[2] << 8) | frame[3];
            int count = (frame[4] << 8) | frame[5];
            List<byte> reply = new List<byte>();
            switch (frame[1])
            {
                case 0x03:
                    reply.AddRange(new byte[] { frame[0], 0x03, (byte)(2 * count) });
                    reply.AddRange(ReadWords(addr, count));
                    break;
                case 0x06:
                    Registers[addr] = (ushort)count;
                    return frame;
                case 0x10:
                    WriteWords(addr, count, frame, 7);
                    reply.AddRange(new byte[] { frame[0], 0x10, frame[2], frame[3], frame[4], frame[5] });
                    break;
                case 0x7F:
                    reply.AddRange(new byte[] { frame[0], 0x7F, frame[2], frame[3], frame[4], frame[5], 0x80 });
                    reply.AddRange(ReadWords(5000 + 64 * frame[3], 64));
                    int sum = 0;
                    foreach (byte b in reply) sum += b;
                    reply.Add((byte)(sum & 0xff));
                    reply.Add((byte)((sum >> 8) & 0xff));
                    return reply.ToArray();
            }
            ushort replyCrc = Crc16(reply.ToArray(), reply.Count);
            reply.Add((byte)(replyCrc & 0xff));
            reply.Add((byte)(replyCrc >> 8));
            return reply.ToArray();
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    Socket client = listener.AcceptSocket();
                    Thread thread = new Thread(() => TcpLoop(client));
                    thread.IsBackground = true;
                    thread.Start();
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        /// <summary>
        /// One MBAP request at a time; each reply goes out in one send.
        /// </summary>
        private void TcpLoop(Socket client)
        {
            try
            {
                byte[] header = new byte[7];
                while (ReceiveAll(client, header, 7))
                {
                    byte[] pdu = new byte[((header[4] << 8) | header[5]) - 1];
                    if (!ReceiveAll(client, pdu, pdu.Length)) break;
                    int addr = (pdu[1] << 8) | pdu[2];
                    int count = (pdu[3] << 8) | pdu[4];
                    List<byte> reply = new List<byte>();
                    switch (pdu[0])
                    {
                        case 0x03:
                            reply.AddRange(new byte[] { header[0], header[1], 0, 0, 0, (byte)(3 + 2 * count), header[6], 0x03, (byte)(2 * count) });
                            reply.AddRange(ReadWords(addr, count));
                            break;
                        case 0x06:
                            Registers[addr] = (ushort)count;
                            reply.AddRange(header);
                            reply.AddRange(pdu);
                            break;
                        case 0x10:
                            WriteWords(addr, count, pdu, 6);
                            reply.AddRange(new byte[] { header[0], header[1], 0, 0, 0, 6, header[6], 0x10, pdu[1], pdu[2], pdu[3], pdu[4] });
                            break;
                        // Here too an unsupported function code gets no reply at all, where the
                        // Modbus standard gives an exception reply.
                        default:
                            continue;
                    }
                    client.Send(reply.ToArray());
                }
            }
            catch (Exception)
            {
                // The client went away.
            }
            client.Close();
        }

        private static bool ReceiveAll(Socket client, byte[] buffer, int length)
        {
            int got = 0;
            while (got < length)
            {
                int n = client.Receive(buffer, got, length - got, SocketFlags.None);
                if (n <= 0) return false;
                got += n;
            }
            return true;
        }

        private byte[] ReadWords(int addr, int count)
        {
            byte[] data = new byte[2 * count];
            for (int i = 0; i < count; i++)
            {
                data[2 * i] = (byte)(Registers[addr + i] >> 8);
                data[2 * i + 1] = (byte)(Registers[addr + i] & 0xff);
            }
            return data;
        }

        private void WriteWords(int addr, int count, byte[] source, int offset)
        {
            for (int i = 0; i < count; i++)
            {
                Registers[addr + i] = (ushort)((source[offset + 2 * i] << 8) | source[offset + 2 * i + 1]);
            }
        }

        /// <summary>
        /// Modbus RTU CRC: reflected polynomial 0xA001, start value 0xFFFF.
        /// </summary>
        public static ushort Crc16(byte[] data, int length)
        {
            int crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
                }
            }
            return (ushort)crc;
        }
    }
}
