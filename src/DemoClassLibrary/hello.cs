/*
 * Prints a greeting from an object that is marshaled by reference, so it runs in the AppDomain
 * that constructed it and names that domain.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels.Ipc;

namespace AppDomainDemo
{
  public class hello : MarshalByRefObject, IHello
  {
    AppDomain ad = null;

    public hello()
    {
      // Captured once here, so say names the creating domain even when called through a proxy from
      // another domain.
      ad = AppDomain.CurrentDomain;
      Console.Write("\n  Constructing hello in AppDomain {0}", ad.FriendlyName);
    }
    public virtual void say()
    {
      Console.Write("\n  Hello CSE681 - Software Modeling & Analysis");
      Console.Write("\n  Speaking from AppDomain {0}", ad.FriendlyName);
    }
  }
}
