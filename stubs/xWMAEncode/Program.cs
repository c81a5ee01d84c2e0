// Stand-in for xWMAEncode.exe, a Windows tool (not on NuGet) that turns an .xwm into a .wav. The
// program calls it as `xWMAEncode.exe "in.xwm" "out.wav"`, and with no arguments for its banner
// (the About box shows the first two output lines). The conversion is done by ffmpeg, which
// decodes xWMA, into 16-bit PCM. Exit code 0 on success, non-zero with a message on failure.
using System;
using System.Diagnostics;

namespace XWMAEncode
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("xWMAEncode (stand-in): xWMA to WAV conversion through ffmpeg");
                Console.WriteLine("Usage: xWMAEncode.exe input.xwm output.wav");
                return 1;
            }
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo("ffmpeg", "-nostdin -v error -y -i \"" + args[0] + "\" -c:a pcm_s16le -f wav \"" + args[1] + "\"");
                startInfo.UseShellExecute = false;
                startInfo.RedirectStandardError = true;
                using (Process process = Process.Start(startInfo))
                {
                    string errors = process.StandardError.ReadToEnd();
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                    {
                        Console.WriteLine("Error: cannot convert '" + args[0] + "': " + errors.Trim());
                    }
                    return process.ExitCode;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: cannot run ffmpeg: " + ex.Message);
                return 2;
            }
        }
    }
}
