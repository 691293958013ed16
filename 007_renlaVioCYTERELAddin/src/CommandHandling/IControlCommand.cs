/*
 * Contract for toolbar commands: a target object, a label, enabled and checked state, and an
 * Execute method. Each event passes along an object, usually the target.
 */
using System;

namespace renlaVio.CYTEREL.Addin.CommandHandling
{
    /// <summary>
    /// Lop dùng để quản lý các lệnh 
    /// </summary>
    public interface IControlCommand
    {
        object TargetObject { get; }
        string DisplayName { get; }
        bool IsEnabled { get; set; }
        bool IsChecked { get; set; }
        bool Execute();

        event Action<object> CommandExecuting;
        event Action<object> CommandExecuted;
        event Action<object> EnabledChanged;
        event Action<object> CheckedChanged;
    }
}
