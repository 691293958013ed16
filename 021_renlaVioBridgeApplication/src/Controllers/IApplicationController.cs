using System.Threading.Tasks;

namespace renlaVio.Bridge.Application.Controllers
{
    /// <summary>
    /// Starts and ends the Bridge program: the checks before the shell opens, the shell itself
    /// and the command lines of later launches.
    /// </summary>
    public interface IApplicationController
    {
        /// <summary>True when the program asked to be started again after it exits.</summary>
        bool RestartRequested { get; }

        /// <summary>Licence and database checks; false means the program cannot start.</summary>
        Task<bool> PreInitialize();

        void Run(string[] args);

        /// <summary>Handles the command line of a later launch passed on by the running instance.</summary>
        void HandleNewRunRequest(string[] args);

        void OnExit();
    }
}
