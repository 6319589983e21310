/*
 * Runs each of ten named classes from DemoClassLibrary in a fresh application domain of the same
 * name and calls say() from this domain. Exceptions that cross back are printed, and the child
 * domain is unloaded before the next name.
 */
using System;
using System.Threading;

namespace AppDomainDemo
{
  ///////////////////////////////////////////////////////////////
  //  Loads each demo class into a child AppDomain, calls say()
  //  through IHello, and reports what crosses into the parent.
  //
  class Program
  {
    static void Main(string[] args)
    {
      string[] names = { "hello", "hello1", "hello2", "hello3", "hello4", "hello5", "hello6", "hello7", "hello8", "hello9" };
      foreach (string name in names)
      {
        AppDomain child = AppDomain.CreateDomain(name);
        try
        {
          IHello h = (IHello)child.CreateInstanceAndUnwrap("DemoClassLibrary", "AppDomainDemo." + name);
          h.say();
        }
        catch (Exception ex)
        {
          Console.Write("\n  Exception caught in parent domain: {0} \"{1}\"", ex.GetType().Name, ex.Message);
          // Without ResetAbort the ThreadAbortException is raised again at the end of the catch
          // block, which would end the loop and the program.
          if (ex is ThreadAbortException)
            Thread.ResetAbort();
        }
        AppDomain.Unload(child);
        Console.Write("\n  Parent domain {0} still running\n", AppDomain.CurrentDomain.FriendlyName);
      }
      Console.Write("\n\n");
    }
  }
}
