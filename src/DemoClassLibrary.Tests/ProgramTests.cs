/*
 * Launches the built demo under Mono from the test output directory and reads all of its standard
 * output. It then checks the exit code and a set of lines printed by the program and the demo
 * classes.
 */
using System;
using System.Diagnostics;
using Xunit;

namespace AppDomainDemo
{
  ///////////////////////////////////////////////////////////////
  //  Starts the built AppDomainDemo under Mono and reads its output.
  //
  public class ProgramTests
  {
    [Fact]
    public void programRunsEachClassInItsOwnChildDomain()
    {
      ProcessStartInfo psi = new ProcessStartInfo("mono", "AppDomainDemo.exe");
      psi.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
      psi.UseShellExecute = false;
      psi.RedirectStandardOutput = true;
      Process p = Process.Start(psi);
      // Reading to the end before WaitForExit keeps the child process from blocking on a full
      // output pipe.
      string output = p.StandardOutput.ReadToEnd();
      p.WaitForExit();

      Assert.Equal(0, p.ExitCode);
      foreach (string name in new[] { "hello", "hello1", "hello2", "hello3", "hello4", "hello5", "hello6", "hello7", "hello8", "hello9" })
        Assert.Contains("Constructing " + name + " in AppDomain " + name + "\n", output);
      Assert.Contains("Speaking from AppDomain hello\n", output);
      Assert.Contains("Exception caught in child domain: hello2 throws", output);
      // The multi-line match pins the order: the parent reports the uncaught hello3 exception
      // right after the child's message and before its still-running line.
      Assert.Contains("Constructing hello3 in AppDomain hello3\n" +
        "  hello3 throws instance of Exception but does not catch\n" +
        "  Exception caught in parent domain: Exception \"hello3 throws\"\n" +
        "  Parent domain AppDomainDemo.exe still running", output);
    }
  }
}
