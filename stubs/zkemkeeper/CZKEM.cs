// Stand-in for zkemkeeper, the ZKTeco attendance device SDK (a COM device, not served): only the
// members MachineAppService and AttendanceAppService call, written from their calls. The device is
// reached over TCP; its punch log is text lines, one punch a line, sent until the device closes:
// EnrollNumber,VerifyMode,InOutMode,yyyy-MM-dd HH:mm:ss,WorkCode
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace zkemkeeper
{
    public class CZKEM
    {
        private const int ConnectTimeoutMs = 3000;
        private const int ReadTimeoutMs = 10000;

        private TcpClient? _client;
        private readonly Queue<string> _records = new();

        /// <summary>Opens a TCP connection to the device; false when refused or timed out.</summary>
        public bool Connect_Net(string IPAdd, int Port)
        {
            _client?.Dispose();
            _client = null;
            var client = new TcpClient();
            try
            {
                if (!client.ConnectAsync(IPAdd, Port).Wait(ConnectTimeoutMs))
                {
                    client.Dispose();
                    return false;
                }
            }
            catch (Exception)
            {
                client.Dispose();
                return false;
            }
            _client = client;
            return true;
        }

        /// <summary>The device answers true; nothing is sent to it.</summary>
        public bool EnableDevice(int dwMachineNumber, bool bFlag) => true;

        /// <summary>Reads the punch lines from the connected device until it closes the connection.</summary>
        public bool ReadAllGLogData(int dwMachineNumber)
        {
            _records.Clear();
            if (_client == null || !_client.Connected)
            {
                return false;
            }
            try
            {
                _client.ReceiveTimeout = ReadTimeoutMs;
                using var reader = new StreamReader(_client.GetStream(), Encoding.UTF8);
                string? line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length > 0)
                    {
                        _records.Enqueue(line.Trim());
                    }
                }
            }
            catch (IOException)
            {
                return false;
            }
            finally
            {
                _client.Dispose();
                _client = null;
            }
            return true;
        }

        /// <summary>Hands out the punches read, one per call; false when none is left.</summary>
        public bool SSR_GetGeneralLogData(int dwMachineNumber, out string dwEnrollNumber, out int dwVerifyMode, out int dwInOutMode,
            out int dwYear, out int dwMonth, out int dwDay, out int dwHour, out int dwMinute, out int dwSecond, ref int dwWorkCode)
        {
            dwEnrollNumber = string.Empty;
            dwVerifyMode = dwInOutMode = dwYear = dwMonth = dwDay = dwHour = dwMinute = dwSecond = 0;
            while (_records.Count > 0)
            {
                var fields = _records.Dequeue().Split(',');
                if (fields.Length < 5
                    || !int.TryParse(fields[1], out dwVerifyMode)
                    || !int.TryParse(fields[2], out dwInOutMode)
                    || !DateTime.TryParseExact(fields[3].Trim(), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var time)
                    || !int.TryParse(fields[4], out var workCode))
                {
                    continue;
                }
                dwEnrollNumber = fields[0].Trim();
                (dwYear, dwMonth, dwDay, dwHour, dwMinute, dwSecond) = (time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
                dwWorkCode = workCode;
                return true;
            }
            return false;
        }
    }
}
