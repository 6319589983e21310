namespace AppDomainDemo
{
  ///////////////////////////////////////////////////////////////
  //  Interface through which the parent domain calls an object
  //  created in a child domain.
  //
  public interface IHello
  {
    /// <summary>
    /// Calls through this interface on a proxy run in the child domain.
    /// </summary>
    void say();
  }
}
