/*
 * Repeats the demo program's create-and-call sequence on a separate thread and returns whatever
 * exception reached the caller's side. Each theory uses that result to check whether a class's
 * failure stays in its child domain or crosses into the parent.
 */
using System;
using System.Runtime.Remoting;
using System.Threading;
using Xunit;

namespace AppDomainDemo
{
  ///////////////////////////////////////////////////////////////
  //  Creates each demo class in a child domain and calls say()
  //  through IHello from the parent, as AppDomainDemo does, on a
  //  thread of its own: under Mono an abort on a test runner's
  //  thread can hang the run.
  //
  public class ChildDomainTests
  {
    static Exception sayInChild(string name)
    {
      Exception caught = null;
      bool proxy = false, wentOn = false;
      Thread parent = new Thread(() =>
      {
        // The child reuses the parent's setup, so it resolves assemblies from the same base
        // directory as the test run.
        AppDomain child = AppDomain.CreateDomain(name, null, AppDomain.CurrentDomain.SetupInformation);
        try
        {
          IHello h = (IHello)child.CreateInstanceAndUnwrap("DemoClassLibrary", "AppDomainDemo." + name);
          proxy = RemotingServices.IsTransparentProxy(h);
          h.say();
        }
        catch (Exception ex)
        {
          caught = ex;
          if (ex is ThreadAbortException)
            Thread.ResetAbort();
        }
        AppDomain.Unload(child);
        wentOn = true;
      });
      parent.Start();
      parent.Join();
      // Both flags must be set: proxy shows the object was reached across domains, and wentOn
      // shows the thread kept running past the catch and the unload.
      Assert.True(proxy && wentOn);
      return caught;
    }

    [Theory]
    [InlineData("hello")]
    [InlineData("hello1")]
    public void normalRunReturnsFromChild(string name)
    {
      Assert.Null(sayInChild(name));
    }

    [Theory]
    [InlineData("hello2")]
    [InlineData("hello4")]
    [InlineData("hello8")]
    public void exceptionCaughtInChildDoesNotReachParent(string name)
    {
      Assert.Null(sayInChild(name));
    }

    [Theory]
    [InlineData("hello3", typeof(Exception))]
    [InlineData("hello5", typeof(DivideByZeroException))]
    [InlineData("hello9", typeof(NullReferenceException))]
    public void uncaughtExceptionReachesParent(string name, Type type)
    {
      Exception ex = sayInChild(name);
      Assert.IsType(type, ex);
      if (name == "hello3")
        Assert.Equal("hello3 throws", ex.Message);
    }

    [Fact]
    public void threadAbortIsCaughtInChildOrResetInParent()
    {
      Assert.Null(sayInChild("hello6"));
      // Both classes involve a thread abort, but only hello7's abort reaches this side, where it
      // is reset in the catch so the thread can go on to unload the child.
      Assert.IsType<ThreadAbortException>(sayInChild("hello7"));
    }
  }
}
