/*
 * Runs three synthetic-tone checks on the detector and returns the failure count as the exit
 * status.
 */
#:project ../src/xray.csproj
using foxtrot.xray;

int failed = 0;
Check(440, 4000, "A 440 +0 7040, 7040");
Check(83.37, 4000, "E 83 +20 7040, 7040");
Check(440, 57, ", 100");
Console.WriteLine($"{3 - failed} passed, {failed} failed");
return failed;

// A tone and its second harmonic; a quiet one raises no Update.
void Check(double hz, double level, string wanted)
{
    var block = new byte[22050];
    // The phase step assumes 22050 samples per second, so the 11025 samples span half a second.
    double w = Math.Tau * hz / 22050;
    for (int i = 0; i < 11025; i++)
        BitConverter.TryWriteBytes(block.AsSpan(2 * i), (short)(level * (Math.Sin(w * i) + Math.Sin(2 * w * i))));
    var d = new detector();
    string got = "";
    d.Update += (f, note, dev, amp) => got = $"{note} {f:0} {dev:+0;-0} {amp}";
    d.Process(block);
    // Amplitude is read even when no Update fires, so the quiet case yields ", 100".
    got += ", " + d.Amplitude;
    if (got == wanted) return;
    failed++;
    Console.WriteLine($"FAIL: got '{got}', wanted '{wanted}'");
}
