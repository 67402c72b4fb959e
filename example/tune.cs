/*
 * Feeds standard input to the detector block by block, printing each update it raises.
 */
#:project ../src/xray.csproj
using foxtrot.xray;

var d = new detector();
d.Update += (f, note, dev, amp) => Console.WriteLine($"{note} {f:0.0} Hz {dev:+0;-0} cents, amplitude {amp}");
var input = Console.OpenStandardInput();
// A trailing partial block at the end of input is never processed.
var block = new byte[d.BlockSize * 2];
while (input.ReadAtLeast(block, block.Length, false) == block.Length) d.Process(block);
