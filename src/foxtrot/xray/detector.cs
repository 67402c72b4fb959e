/*
 * Copies each 11025-sample block of 16-bit PCM into a reusable buffer, then pins it and the result
 * fields for the native analyser. When the analyser returns true, its note text becomes a string,
 * and Update is raised with the stored frequency, note, deviation and amplitude while the instance
 * is locked.
 */
using System.Runtime.CompilerServices;
using foxtrot;

namespace foxtrot.xray
{
    public class detector
    {
        private float _freq = 0.0f;
        private int _dev = 0;
        private int _amp = 0;
        private string _note = null;
        private short[] samplebuf = new short[11025];

        private void update() { raise_Update(_freq, _note, _dev, _amp); }
        public detector() { }

        public int SampleRate { get { return 22050; }}
        public int BlockSize { get { return 11025; }}
        public int BitDepth { get { return 16; }}
        public int Amplitude { get { return _amp; }}

        /// <summary>Finds the note in one block of PCM and raises Update if there is one.</summary>
        public unsafe void Process(byte[] data)
        {
            // Copies BlockSize * 2 = 22050 bytes, so data must hold at least that many or
            // BlockCopy throws.
            System.Buffer.BlockCopy(data, 0, samplebuf, 0, BlockSize * 2);
            sbyte* note;
            fixed (short* samples = samplebuf)
            fixed (float* freq = &_freq)
            fixed (int* dev = &_dev, amp = &_amp)
                if (!Module.processSamples(samples, &note, freq, dev, amp)) return;
            // Reads the native char buffer up to its null terminator.
            _note = new string(note);
            update();
        }

        public delegate void __Delegate_Update (float frequency, string note, int deviation, int amplitude);
        public event __Delegate_Update Update;

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected void raise_Update(float frequency, string note, int deviation, int amplitude)
        {
            if (Update != null) Update(frequency, note, deviation, amplitude);
        }
    }
}
