/*
 * Holds per-upload write details, each computed on first request and then reused, so callers
 * sharing one instance see one timestamp and one login name.
 */
using System;

namespace DorriVia.Data
{
  /// <summary>
  /// Defines (per instance) the write-context for an "upload" operation.
  /// </summary>
  internal sealed class EntityWriteContext
  {
    private readonly InstanceConnectionInfo instanceConnectionInfo;
    private string loginName;
    private DateTime? writeDateTime;

    internal EntityWriteContext(InstanceConnectionInfo instanceConnectionInfo)
    {
      this.instanceConnectionInfo = instanceConnectionInfo
        ?? throw new ArgumentNullException(nameof(instanceConnectionInfo));
    }

    internal DateTime WriteDateTime
    {
      get
      {
        // Set on first read from local time; later reads reuse it.
        if (writeDateTime == null)
        {
          writeDateTime = DateTime.Now;
        }
        return writeDateTime.Value;
      }
    }

    internal string GetLoginName()
    {
      // Queried once; a null result is not cached, so the next call queries again.
      if (loginName == null)
      {
        InstanceService instanceService = new InstanceService(instanceConnectionInfo);
        loginName = instanceService.ReadLoginName();
      }
      return loginName;
    }
  }
}
