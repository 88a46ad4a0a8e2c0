using System;
using System.IO;

namespace IxlaZo.Tests
{
    /// <summary>The stand-in meter started on a free port of 127.0.0.1, with its own values file.</summary>
    public sealed class StubMeter : IDisposable
    {
        public readonly MeterStub.MeterStub Stub;
        /// <summary>
        /// GetTempFileName creates an empty file; the constructor fills it and Dispose deletes it.
        /// </summary>
        public readonly string ValuesFile = Path.GetTempFileName();

        public StubMeter(string model, string values)
        {
            File.WriteAllText(ValuesFile, values);
            Stub = new MeterStub.MeterStub(model, ValuesFile);
            // Port 0 lets the system pick a free port; Port reads back the one chosen.
            Stub.Start(0);
        }

        public int Port => Stub.Port;

        public void Dispose()
        {
            // The stub is stopped before its values file is deleted.
            Stub.Stop();
            File.Delete(ValuesFile);
        }
    }
}
