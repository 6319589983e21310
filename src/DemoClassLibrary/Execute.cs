/*
 * Provides objects that each show one failure mode when say() is called, so a host can watch how
 * exceptions behave inside and across application domains. Each hello class derives from
 * MarshalByRefObject, so a caller in another domain gets a proxy, and say() runs in the domain
 * where the object was constructed. Constructors print that domain's friendly name. Variants that
 * route their work through Execute.doExecute have ordinary exceptions caught and reported there,
 * while the others let the exception escape say() to the caller.
 */
using System;
using System.Linq;
using System.Text;

namespace AppDomainDemo
{
  ///////////////////////////////////////////////////////////////
  //  Provides doExecute(Action a) method to try to
  //  execute an Action and report any exceptions.
  //
  public class Execute
  {
    /// <summary>
    /// Runs the action synchronously and catches any exception derived from Exception, writing only
    /// its message, so the caller sees a normal return.
    /// </summary>
    public static void doExecute(Action a)
    {
      try
      {
        a();
      }
      catch(Exception ex)
      {
        Console.Write("\n  Exception caught in child domain: {0}", ex.Message);
      }
    }
  }

  /////////////////////////////////////////////////////////////////////////
  // Creates new class deriving from MarshalByRefObject for each behavior we want to examine
  //
  public class hello1 : MarshalByRefObject, IHello
  {
    /// <summary>
    /// Holds the domain that was current when the object was built, which is the domain whose name
    /// the constructor prints.
    /// </summary>
    AppDomain ad = null;

    public hello1()
    {
      ad = AppDomain.CurrentDomain;
      Console.Write("\n  Constructing hello1 in AppDomain {0}", ad.FriendlyName);
    }
    public virtual void say()
    {
      Execute.doExecute(() =>
      {
        Console.Write("\n  hello1 - normal execution");
      });
    }
  }

  public class hello2 : MarshalByRefObject, IHello
  {
    AppDomain ad = null;

    public hello2()
    {
      ad = AppDomain.CurrentDomain;
      Console.Write("\n  Constructing hello2 in AppDomain {0}", ad.FriendlyName);
    }
    public virtual void say()
    {
      Action a = () =>
      {
        Console.Write("\n  hello2 throws and catches instance of Exception");
        // Thrown inside the lambda, so doExecute catches it and say() returns normally.
        throw new Exception("hello2 throws");
      };
      Execute.doExecute(a);
    }
  }

  public class hello3 : MarshalByRefObject, IHello
  {
    AppDomain ad = null;

    public hello3()
    {
      ad = AppDomain.CurrentDomain;
      Console.Write("\n  Constructing hello3 in AppDomain {0}", ad.FriendlyName);
    }
    public virtual void say()
    {
      Console.Write("\n  hello3 throws instance of Exception but does not catch");
      // Nothing here catches this, so it propagates out of say(), and through a cross-domain proxy
      // it reaches the calling domain.
      throw new Exception("hello3 throws");
    }
  }

  public class hello4 : MarshalByRefObject, IHello
  {
    AppDomain ad = null;

    public hello4()
    {
      ad = AppDomain.CurrentDomain;
      Console.Write("\n  Constructing hello4 in AppDomain {0}", ad.FriendlyName);
    }
    public virtual void say()
    {
      Action a = () =>
      {
        Console.Write("\n  hello4 divides by zero and attempts to catch exception");
        // The zero is held in a variable because dividing by a literal zero is a compile-time
        // error; at run time 1 / x throws DivideByZeroException.
        int x = 0;
        int res = 1 / x;
      };
      Execute.doExecute(a);
    }
  }

  public class hello5 : MarshalByRefObject, IHello
  {
    AppDomain ad = null;

    public hello5()
    {
      ad = AppDomain.CurrentDomain;
      Console.Write("\n  Constructing hello5 in AppDomain {0}", ad.FriendlyName);
    }
    public virtual void say()
    {
      Console.Write("\n  hello5 divides by zero but does not try to catch exception");
      int x = 0;
      int res = 1 / x;
    }
  }

  public class hello6 : MarshalByRefObject, IHello
  {
    AppDomain ad = null;

    public hello6()
    {
      ad = AppDomain.CurrentDomain;
      Console.Write("\n  Constructing hello6 in AppDomain {0}", ad.FriendlyName);
    }
    public virtual void say()
    {
      Console.Write("\n  hello6 calls thread.abort() and tries to catch exception");
      Action a = () =>
      {
        // On .NET Framework the ThreadAbortException is raised again at the end of doExecute's
        // catch block because ResetAbort is never called, so it still leaves say() after the
        // message is written.
        System.Threading.Thread.CurrentThread.Abort();
      };
      Execute.doExecute(a);
    }
  }

  public class hello7 : MarshalByRefObject, IHello
  {
    AppDomain ad = null;

    public hello7()
    {
      ad = AppDomain.CurrentDomain;
      Console.Write("\n  Constructing hello7 in AppDomain {0}", ad.FriendlyName);
    }
    public virtual void say()
    {
      Console.Write("\n  hello7 calls thread.abort() but does not try to catch exception");
      // With no catch at all, the abort unwinds straight out of say().
      System.Threading.Thread.CurrentThread.Abort();
    }
  }

  public class hello8 : MarshalByRefObject, IHello
  {
    AppDomain ad = null;

    public hello8()
    {
      ad = AppDomain.CurrentDomain;
      Console.Write("\n  Constructing hello8 in AppDomain {0}", ad.FriendlyName);
    }
    public virtual void say()
    {
      Console.Write("\n  hello8 attempts to use null reference and catches");
      Action a = () =>
      {
        StringBuilder sb = null;
        // Dereferencing the null builder throws NullReferenceException, which doExecute catches.
        sb.Append("won't work");
      };
      Execute.doExecute(a);
    }
  }

  public class hello9 : MarshalByRefObject, IHello
  {
    AppDomain ad = null;

    public hello9()
    {
      ad = AppDomain.CurrentDomain;
      Console.Write("\n  Constructing hello9 in AppDomain {0}", ad.FriendlyName);
    }
    public virtual void say()
    {
      Console.Write("\n  hello9 attempts to use null reference but doesn't catch");
      StringBuilder sb = null;
      // The same NullReferenceException here escapes say() uncaught.
      sb.Append("won't work");
    }
  }
}
