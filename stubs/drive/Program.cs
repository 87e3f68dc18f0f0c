// Stand-in for the servo drive, as a console program: SimDrive.exe PTY-PATH [--station N]
// [--tcp PORT] [ADDR=VALUE ...]. It answers until it is killed.
using System;
using System.Threading;

namespace SimDrive
{
    static class Program
    {
        static void Main(string[] args)
        {
            SimulatedDrive drive = new SimulatedDrive();
            string path = null;
            int tcpPort = -1;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--station") drive.Station = int.Parse(args[++i]);
                else if (args[i] == "--tcp") tcpPort = int.Parse(args[++i]);
                else if (args[i].Contains("="))
                {
                    string[] pair = args[i].Split('=');
                    drive.Registers[int.Parse(pair[0])] = unchecked((ushort)int.Parse(pair[1]));
                }
                else path = args[i];
            }
            if (path != null) drive.StartSerial(path);
            if (tcpPort >= 0) Console.WriteLine("Modbus TCP on 127.0.0.1:" + drive.StartTcp(tcpPort));
            Console.WriteLine("Simulated drive, station " + drive.Station + (path != null ? ", on " + path : ""));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
