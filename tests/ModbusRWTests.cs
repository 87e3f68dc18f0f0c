/*
 * Calls ModbusRW.modbusRWcs directly and checks the results against the simulated drive's
 * registers. Reads, single and multiple writes, and the 128-byte scope read return 0 on success
 * over the bench's serial link. Other tests swap that link for a loopback TCP socket, or for a
 * socat pty pair whose far end the test answers itself. This lets them check that exception
 * replies, missing replies and a bad checksum come back as nonzero codes. Those tests disconnect
 * the bench before taking over the link and release what they opened in a finally block.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using SimDrive;
using Xunit;
using ZenlaLin;

[Collection("Drive")]
public class ModbusRWTests
{
    readonly Bench bench;
    public ModbusRWTests(Bench bench) { this.bench = bench; bench.Reset(); }

    [Fact]
    public void RegistersAndScopeReachTheDriveOverTheSerialPort()
    {
        bench.Drive.Registers[100] = 7;
        bench.Drive.Registers[101] = 0xFFFF;
        bench.Drive.Registers[102] = 0x1234;
        ushort[] data = new ushort[3];
        Assert.Equal(0, ModbusRW.modbusRWcs.ReadRegister(1, 100, 3, data));
        Assert.Equal(new ushort[] { 7, 0xFFFF, 0x1234 }, data);

        Assert.Equal(0, ModbusRW.modbusRWcs.WriteRegister(1, 200, 0xABCD));
        Assert.Equal(0xABCD, bench.Drive.Registers[200]);

        // Shorts go out as their two's-complement words, so -2 becomes 0xFFFE.
        Assert.Equal(0, ModbusRW.modbusRWcs.WriteMultipleRegister(1, 300, 2, new short[] { -2, 7 }));
        Assert.Equal(new ushort[] { 0xFFFE, 7 }, new[] { bench.Drive.Registers[300], bench.Drive.Registers[301] });

        // Block 2 holds the 64 registers from 5128, high byte first.
        bench.Drive.Registers[5128] = 0x0102;
        // 5191 is 5128 + 63, the block's last register, so its two bytes land at 126 and 127.
        bench.Drive.Registers[5191] = 0xFEFF;
        byte[] bits = new byte[128];
        Assert.Equal(0, ModbusRW.modbusRWcs.Readscope1(1, 2, bits));
        Assert.Equal(new byte[] { 1, 2 }, new[] { bits[0], bits[1] });
        Assert.Equal(new byte[] { 0xFE, 0xFF }, new[] { bits[126], bits[127] });
    }

    [Fact]
    public void ErrorsComeBackNonZero()
    {
        // The drive is station 1, so station 2 gets no reply.
        Assert.NotEqual(0, ModbusRW.modbusRWcs.ReadRegister(2, 100, 1, new ushort[1]));
        // A station that never answers must fail writes as well as reads.
        Assert.NotEqual(0, ModbusRW.modbusRWcs.WriteRegister(2, 100, 5));
        Assert.NotEqual(0, ModbusRW.modbusRWcs.WriteMultipleRegister(2, 100, 2, new short[] { 1, 2 }));
        // None of the failed writes reached register 100.
        Assert.Equal(0, bench.Drive.Registers[100]);
        // A count of 124 gives exactly -1, while the missing replies above only have to be
        // nonzero.
        Assert.Equal(-1, ModbusRW.modbusRWcs.ReadRegister(1, 0, 124, new ushort[124]));
        Assert.Equal(-1, ModbusRW.modbusRWcs.WriteMultipleRegister(1, 0, 124, new short[124]));
        // The bus is free again after the failures.
        Assert.Equal(0, ModbusRW.modbusRWcs.ReadRegister(1, 100, 1, new ushort[1]));
    }

    [Fact]
    public void TcpFailuresComeBackNonZero()
    {
        // Here the test plays a drive on Modbus TCP that answers every request with an exception
        // reply (illegal data address).
        System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        Thread fake = new Thread(() =>
        {
            using (System.Net.Sockets.Socket client = listener.AcceptSocket())
            {
                byte[] request = new byte[260];
                int got;
                while ((got = client.Receive(request)) > 0)
                {
                    // This is a Modbus TCP exception frame. It echoes the transaction id from
                    // bytes 0 and 1, then sends protocol id 0, length 3 and the unit id. It ends
                    // with the function code with its high bit set and exception code 2.
                    client.Send(new byte[] { request[0], request[1], 0, 0, 0, 3, request[6], (byte)(request[7] | 0x80), 2 });
                }
            }
        });
        fake.IsBackground = true;
        fake.Start();
        // The serial link is closed so that the requests go over the socket set next.
        bench.Disconnect();
        ModbusRW.sockClient = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
        try
        {
            ModbusRW.sockClient.Connect(System.Net.IPAddress.Loopback, ((System.Net.IPEndPoint)listener.LocalEndpoint).Port);
            Assert.NotEqual(0, ModbusRW.modbusRWcs.ReadRegister(1, 100, 1, new ushort[1]));
            Assert.NotEqual(0, ModbusRW.modbusRWcs.WriteRegister(1, 100, 5));
            Assert.NotEqual(0, ModbusRW.modbusRWcs.WriteMultipleRegister(1, 100, 2, new short[] { 1, 2 }));
        }
        finally
        {
            ModbusRW.sockClient.Close();
            // Nulling the socket leaves no TCP link behind for later tests.
            ModbusRW.sockClient = null;
            listener.Stop();
        }
    }

    [Fact]
    public void ScopeReplyWithABadChecksumIsRefused()
    {
        // Here the test plays the drive on a cable of its own and sends a 137-byte reply whose
        // checksum is one off.
        string dir = Path.Combine(bench.Dir, "noisy");
        Directory.CreateDirectory(dir);
        // socat joins two pseudo-terminals, linked as "drive" and "program" in the directory, so
        // the test can hold one end of the cable.
        Process socat = Process.Start(new ProcessStartInfo("socat", string.Format("pty,raw,echo=0,link={0}/drive pty,raw,echo=0,link={0}/program", dir)) { UseShellExecute = false });
        try
        {
            // The links appear only once socat is running, so the test waits for both.
            Assert.True(Bench.Until(() => File.Exists(dir + "/drive") && File.Exists(dir + "/program")));
            bench.Disconnect();
            Assert.Equal(ModbusRW.SUCCESS, ModbusRW.modbusRWcs.ConnectRTU(dir + "/program", 9600, 1, 8, "None"));
            // A buffer size of 1 turns off FileStream buffering, so each byte written goes
            // straight to the pty.
            using (FileStream line = new FileStream(dir + "/drive", FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1))
            {
                Thread fake = new Thread(() =>
                {
                    byte[] request = new byte[8];
                    // Read may return fewer bytes than asked for, so the loop collects the whole
                    // eight-byte request.
                    for (int got = 0; got < 8;) got += line.Read(request, got, 8 - got);
                    byte[] reply = new byte[137];
                    reply[0] = request[0];
                    reply[1] = 0x7F;
                    Array.Copy(request, 2, reply, 2, 4);
                    reply[6] = 0x80;
                    reply[7] = 9;
                    int sum = 0;
                    // The checksum is the plain sum of the first 135 bytes, with the low byte at
                    // 135 and the high byte at 136. Adding 1 to the low byte makes it wrong.
                    for (int i = 0; i < 135; i++) sum += reply[i];
                    reply[135] = (byte)(sum + 1);
                    reply[136] = (byte)(sum >> 8);
                    line.Write(reply, 0, reply.Length);
                    line.Flush();
                });
                fake.Start();
                byte[] bits = new byte[128];
                Assert.Equal(ModbusRW.ERROR_CRCERROR, ModbusRW.modbusRWcs.Readscope1(1, 0, bits));
                // The refused reply leaves the caller's buffer untouched, still zero.
                Assert.Equal(0, bits[0]);
                // Join waits for the fake to finish writing before the using block closes the
                // line.
                fake.Join();
            }
        }
        finally
        {
            bench.Disconnect();
            socat.Kill();
        }
    }

    [Fact]
    public void DeviceFillsTheScopeAddresses()
    {
        // Device returns true for the shipped device name and fills the static scope address
        // fields it is checked against.
        Assert.True(ScopeModbusAddr.scopeModbus.Device("RS Servo"));
        Assert.Equal(4207, ScopeModbusAddr.Readaddr);
        Assert.Equal(4210, ScopeModbusAddr.SamplingMode);
        Assert.Equal(4221, ScopeModbusAddr.ReadStatus);
    }
}
