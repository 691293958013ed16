/*
 * Dialog choices where the default value, 0, is Cancel.
 */
namespace DorriVia.Messaging
{
    public enum ActivationDialogOption
    {
        Cancel,
        Retry,
        Demo
    }
}
