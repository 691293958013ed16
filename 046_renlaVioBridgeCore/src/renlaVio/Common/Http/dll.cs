/*
 * Reports the library version by asking the ProxyHelper singleton on each read.
 */
using System;

namespace renlaVio.Common.Http
{
  public static class DLL
  {
    public static string Version
    {
      get { return ProxyHelper.Instance.DLLVersion(); }
    }
  }
}
