/*
 * Contract to ask an object whether it can close, then close it.
 */
namespace renlaVio.Bridge.Application.ViewModels
{
    public interface IClosable
    {
        bool CanClose();

        void Close(bool isCancelled = true);
    }
}
